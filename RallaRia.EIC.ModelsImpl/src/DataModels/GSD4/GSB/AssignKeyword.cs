/*
 * Parses an assign keyword line into an entity, an optional type, a numeric ID and a free-text
 * name, and hands them out as a new Assign object. Process peels one space-separated token at a
 * time off the front of the text, so the name left at the end keeps its inner spaces.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("assign")]
    [Keyword("Assign")]
    public class AssignKeyword : IKeyword
    {

        #region Implementation of IKeyword

        public AssignKeyword()
        {
            KeywordName = "Assign";
        }

        public void Process(Parser parser, String parameters)
        {
            parameters = parameters.Trim();
                
            Parameters = parameters;
            String[] args = parameters.Split(new char[] { ' ' });
            // Each step removes the token plus the single space after it, so every token up to and
            // including the ID must be followed by a space. Text that ends right after a token
            // makes Remove throw ArgumentOutOfRangeException.
            parameters = parameters.Remove(0, args[0].Length + 1);   
            _entity = args[0];
            // The check is case-sensitive, so only "Type" triggers the extra token. "Type Crop 5
            // Winter wheat" gives entity Type, type Crop, ID 5 and name "Winter wheat". "Field 3
            // North" leaves type empty and gives ID 3 and name North.
            if (String.Compare(Entity, "Type", false, CultureInfo.InvariantCulture) == 0)
            {
                args = parameters.Split(new char[] { ' ' });
                parameters = parameters.Remove(0, args[0].Length + 1);
                _type = args[0];
            }
            args = parameters.Split(new char[] { ' ' });
            parameters = parameters.Remove(0, args[0].Length + 1);
            _id = Convert.ToInt32(args[0], CultureInfo.InvariantCulture);
            _name = parameters;
        }

        #endregion

        private string _keywordName;
        private string _entity = string.Empty;
        private string _type = string.Empty;
        private int _id = 0;
        private string _name = string.Empty;
        private string _parameters;

        public string KeywordName
        {
            get { return _keywordName; }
            set { _keywordName = value; }
        }

        public string Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// Builds a fresh Assign from the current field values on every read, so changes made
        /// through the setters show up in the next result.
        /// </summary>
        public Assign Assign
        {
            get
            {
                return new Assign(Entity, Type, ID, Name);
            }
        }

        public String Entity
        {
            get
            {
                return _entity;
            }
            set
            {
                _entity = value;
            }
        }

        public String Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }
}
