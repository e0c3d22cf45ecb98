using System;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   /// <summary>
   /// Point flag line; each one adds a point flag to the season and its flag layer.
   /// </summary>
   [Keyword("pointflag")]
   [Keyword("PointFlag")]
   public class PointFlagKeyword : KeywordIntValue
   {
      #region Variables

      /// <summary>
      /// Static so numbering carries across keyword instances and files; it starts at 1 and is
      /// never reset here, only through FlagId.
      /// </summary>
      private static int _flagId = 1;

      #endregion Variables

      #region Constructor

      public PointFlagKeyword()
      {
         KeywordName = "PointFlag";
      }

      #endregion Constructor


      #region Properties

      // Dev note:  Some flags are counted from the previous keyword.  So make this value static 
      // at least until a better GSD spec is created.  
      public static int FlagId
      {
         get { return PointFlagKeyword._flagId; }
         set { PointFlagKeyword._flagId = value; }
      }
      #endregion Properties

      #region Functions

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // The current ID is used before the increment, so the first flag gets 1, then 2, and so
         // on.
         Flag flag = reader.ProcSeason.AddFlag(_flagId, this.Value, ShapeType.Point, FeatureType.None);
         _flagId++;
         reader.FlagLayerMap.AddPointFlagLayer(flag);
      }

      #endregion Functions
   }
}
