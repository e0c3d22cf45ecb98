using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the Implement keyword.
	/// </summary>
	[Keyword("Implement")]
	[Keyword("implement")]
	public class ImplementKeyword : GSDKeyword
	{
		private int _operationID;
		private bool _operationIDSpecified;
		private int _implementTypeID;
		private int _implementID;

		/// <summary>
		/// Creates an instance of the ImplementKeyword.
		/// </summary>
		public ImplementKeyword()
		{
			KeywordName = "Implement";
		}

		#region Overrides of GSDKeyword

		/// <summary>
		/// Should extract its value from parameters and then store this value into a lower-level representation
		/// of the user's data in order to be processed.
		/// </summary>
		/// <param name="parser">A reference to the parser.</param>
		/// <param name="parameters">The parameters to this keyword (comming from a line in a file).</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);
			// Values are split on single spaces and the empty entries removed, so runs of spaces
			// between fields are allowed.
			string[] values = parameters.Split(' ');
			ArrayList pValues = Utility.ArrayTakeOutSpaces(values);
			int i = 0;

			// Three values mean the line starts with an operation ID; with two, only implement
			// type and implement are given. Fewer than two values makes the later indexing throw.
			if (3 == pValues.Count)
			{
				_operationID = Convert.ToInt32(pValues[i++], CultureInfo.InvariantCulture.NumberFormat);
				_operationIDSpecified = true;
			}

			// The index has already moved past the operation ID when one was present, so these two
			// reads work for both the two-field and three-field forms.
			_implementTypeID = Convert.ToInt32(pValues[i++], CultureInfo.InvariantCulture.NumberFormat);
			_implementID = Convert.ToInt32(pValues[i], CultureInfo.InvariantCulture.NumberFormat);
		}

		/// <summary>
		/// Glues the input end of the File Parser - translating an IParseItem into a UI type (store based as an example)
		/// into the UI instance(s) of that form's type.
		/// </summary>
		/// <param name="reader">Not used for the GSDReader.</param>
		public override void Store(GSDReader reader)
		{
			if (null == reader)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			ImplementType implementType = null;
			foreach (ImplementType it in reader.RootModelObjects.ImplementType)
			{
				// An implement type without a tag is taken as a match, so the first untagged entry
				// is reused and given this tag instead of a new one being added.
				if (!it.TagSpecified || it.Tag == _implementTypeID)
				{
					implementType = it;
					break;
				}
			}

			if (null == implementType)
			{
				implementType = new ImplementType();
			}
			implementType.Tag = _implementTypeID;
			// The type is added even when it was found in the collection.
			reader.RootModelObjects.AddImplementType(implementType);

			if (null != reader.RootModelObjects.Assign)
			{
				foreach (Assign a in reader.RootModelObjects.Assign)
				{
					// Only selection assignments for implement types supply the name. If several
					// match, the last one wins.
					if (AssignEntity.ImplementType == a.Entity &&
						AssignType.Selection == a.Type &&
						a.ID == _implementTypeID)
					{
						implementType.Name = a.Name;
					}
				}
			}

			Implement implement = null;
			foreach (Implement i in implementType.Implement)
			{
				// As with the type, the first untagged implement is claimed and tagged rather than
				// a new one being created.
				if (!i.TagSpecified || i.Tag == _implementID)
				{
					implement = i;
					break;
				}
			}

			if (null == implement)
			{
				implement = new Implement();
			}
			implement.Tag = _implementID;
			implementType.AddImplement(implement);

			if (null != reader.RootModelObjects.Assign)
			{
				foreach (Assign a in reader.RootModelObjects.Assign)
				{
					if (a.Entity == AssignEntity.Implement &&
						a.ID == _implementID)
					{
						implement.Name = a.Name;
					}
				}
			}

			// An explicit operation ID must resolve in the active task region or the import fails.
			// Without one, the implement is attached to every operation in the region, and to none
			// if the region has no operations.
			if (_operationIDSpecified)
			{
				Operation operation = reader.ActiveTaskRegion.GetOperation(_operationID);
				if (null == operation)
				{
					ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingOperation, _operationID, KeywordName)));
				}
				else
				{
					operation.AddImplement(implement);
				}
			}
			else
			{
				foreach (Operation operation in reader.ActiveTaskRegion.Operation)
				{
					operation.AddImplement(implement);
				}
			}
		}
		#endregion
	}
}
