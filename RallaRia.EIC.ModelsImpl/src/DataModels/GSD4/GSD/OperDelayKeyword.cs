/*
 * Reads an operation delay for one section rate, given as a rate ID followed by an integer delay
 * in milliseconds. Store finds that rate in the active task region. When the rate belongs to an
 * operation, Store converts the delay to seconds and, for yield or moisture map operations, may
 * replace it with an override value from the reader's parameters. The result is stored as the
 * rate's latency.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;
using Enums = RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("operdelay")]
   [Keyword("OperDelay")]
   public class OperDelayKeyword : KeywordVariableNumberValue
   {
      #region Variables

      /// <summary>
      /// Set by Process and used by Store to find the section rate.
      /// </summary>
      private int _rateID;
      private UnitOfMeasure _uomMs = UnitSystemManager.Instance.UnitOfMeasures["ms"];

      #endregion Variables

      #region Constructor

      public OperDelayKeyword()
      {
         KeywordName = "OperDelay";
      }

      #endregion Constructor

      #region Functions

      /// <summary>
      /// This does not call base.Process. It parses the rate ID and the delay itself and sets Value
      /// and Parameters directly.
      /// </summary>
      public override void Process(Parser parser, String parameters)
      {
         string[] arrayParameters;
         arrayParameters = parameters.Split(' ');
         System.Collections.ArrayList alParameters;
         alParameters = Utility.ArrayTakeOutSpaces(arrayParameters);

         _rateID = Convert.ToInt32(alParameters[0], CultureInfo.InvariantCulture.NumberFormat);
         // The delay must be an integer, so "3 1500" gives rate 3 with a delay of 1500 ms, while a
         // decimal delay makes the conversion throw.
         Value = new VariableNumber(Representation, SourceUnitOfMeasure, Convert.ToInt32(alParameters[1], CultureInfo.InvariantCulture.NumberFormat));
         Parameters = parameters.Trim();
      }

      protected override UnitOfMeasure SourceUnitOfMeasure
      {
         get
         {
            return _uomMs;
         }
      }

      protected override VariableRepresentation Representation
      {
         get
         {
            return RepresentationInstanceList.vrLatency;
         }
      }

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // Once points have been assigned, the task region is cloned first so the new delay
         // applies only to points that come later.
         if (reader.PointsAssignedToTaskRegion == true)
            reader.CloneTaskRegion();
         
         RallaRia.EIC.Models.GSx.Import.SectionRate sectionRate;

         sectionRate = reader.ActiveTaskRegion.GetSectionRate(_rateID);

         // Fails with an exception naming the rate ID and keyword when no matching section rate
         // exists in the active region.
         if (sectionRate == null || sectionRate.RateId != _rateID)
            throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.MissingSectionRateByRate, _rateID, KeywordName));

         //Convert OperDelay to seconds, then if it is for yield map/moisture map apply latency modifiers from parameters file
         VariableNumber opDelay = Value;
         RallaRia.UnitSystem.UnitOfMeasure uomseconds = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["sec"];
         // Only a section rate whose parent is an Operation goes through the conversion and the
         // possible override. Otherwise the millisecond value is stored as it is.
         RallaRia.EIC.Models.GSx.Import.Operation op = sectionRate.Parent as RallaRia.EIC.Models.GSx.Import.Operation;
         if(op != null)
         {
            // Switching the target unit to seconds makes TargetValue read the delay in seconds, so
            // 1500 ms reads as 1.5.
            opDelay.TargetUnitOfMeasure = uomseconds;
            double opT95Value = opDelay.TargetValue;

            // The domain tag is taken from the operation's first section rate, which need not be
            // the rate being updated.
            int rateDomainTag = op.SectionRate[0].Representation.DomainTag;
            bool isForage = reader.IsForageFile(op);

            //Latency changes for yield and moisture maps
            if (op.OperType == Enums.OperType.YieldMapData && reader.Parameters["OverrideYieldDelay"] != null)
            {
               // The override replaces the delay only when its parameter exists and
               // ApplyOverrideDelay accepts this crop, domain tag and forage flag. The parameter
               // value is treated as seconds.
               if (RallaRia.EIC.Models.GSx.Common.GSxUtilities.ApplyOverrideDelay(reader.Crop.CropId, rateDomainTag, isForage))
               {
                  opT95Value = GSDKeyword.ConvertToDouble(reader.Parameters["OverrideYieldDelay"].Value);
               }
            }
            else if (op.OperType == Enums.OperType.MoistureMapData && reader.Parameters["OverrideMoistureDelay"] != null)
            {
               if (RallaRia.EIC.Models.GSx.Common.GSxUtilities.ApplyOverrideDelay(reader.Crop.CropId, rateDomainTag, isForage))
               {
                  opT95Value = GSDKeyword.ConvertToDouble(reader.Parameters["OverrideMoistureDelay"].Value);
               }
            }
            // The result is rebuilt in seconds whether or not an override was applied.
            opDelay = new RallaRia.RepresentationSystem.VariableNumber(RepresentationInstanceList.vrLatency, uomseconds, opT95Value);
         }

         // Replaces any delay previously stored on this section rate.
         sectionRate.Delay = opDelay;
      }

      #endregion Functions
   }
}
