/*
 * Tests three parts of the equipment interface: the import path, the round trip of crop filters,
 * and the lookup of provider details. Provider is the least a host needs. It is a
 * TargetApplication that also implements IImportConfiguration, keeps its parameters in one
 * collection, and records the stream it was asked to import. The import test calls
 * TargetStream.Import rather than the provider, so what the stream does with the parameters is
 * what gets checked.
 */
using System;
using System.Collections.Specialized;
using RallaRia.EquipmentInterface;
using RallaRia.EquipmentInterface.Domain;
using RallaRia.EquipmentInterface.Install;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.EquipmentInterface
{
  public class EquipmentInterfaceTests
  {
    /// <summary>
    /// An empty subclass, so the test can tell that the model returned by Import is the provider's
    /// own object.
    /// </summary>
    private class FieldModel : EicDataModelRoot
    {
    }

    /// <summary>The smallest import provider, as a host is handed one.</summary>
    private class Provider : TargetApplication, IImportConfiguration
    {
      private NameValueCollection _parameters = new NameValueCollection();
      public TargetStream Imported;

      public Provider() : base( "Test provider" ) { }
      public override NameValueCollection GetParameters() { return _parameters; }
      public override NameValueCollection GetCurrentParameters() { return _parameters; }
      /// <summary>
      /// The stored collection is replaced wholesale and true is returned. GetParameters then shows
      /// exactly what the stream last passed in.
      /// </summary>
      public override bool SetParameters( NameValueCollection parameters ) { _parameters = parameters; return true; }
      public EicDataModelRoot ImportEntities( TargetStream stream ) { Imported = stream; return new FieldModel(); }
      public void CompleteOperation() { }
      public TargetStreams GetAvailableStreams()
      {
        var streams = new TargetStreams();
        // The single stream is bound to this provider, which is how Import reaches ImportEntities.
        streams.Add( new TargetStream( "Field1", this ) );
        return streams;
      }
    }

    [Fact]
    public void ImportThroughProviderRestrictsGuidanceForUnsignedCaller()
    {
      var provider = new Provider();
      TargetStream stream = provider.GetAvailableStreams()[0];

      // Only "Units" is passed in. Whatever else appears in the provider's parameters afterwards
      // was added on the way through the stream.
      EicDataModelRoot model = stream.Import( new NameValueCollection { { "Units", "Metric" } } );

      Assert.IsType<FieldModel>( model );
      Assert.Same( stream, provider.Imported );
      Assert.Equal( "Metric", provider.GetParameters()["Units"] );
      // The caller here is unsigned, and the parameters then carry RestrictGuidance as the string
      // "True".
      Assert.Equal( "True", provider.GetParameters()["RestrictGuidance"] );
    }

    [Fact]
    public void CropFilterCollectionIsWrittenAndReadBack()
    {
      var version = new RallaRia.Utilities.Version( "1.0" );
      var filters = new CropFilterCollection();
      var maxYield = new VariableNumber( "vrYieldMassPerAreaMaximum", new BaseNumber( 9500, UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"] ) );
      // Only the maximum yield is set on filter 3; the five other optional values are null. Filter
      // 7 uses the name-only constructor.
      filters.Add( 3, new CropFilter( 3, "Corn", maxYield, null, null, null, null, null ) );
      filters.Add( 7, new CropFilter( 7, "Wheat" ) );

      var read = new CropFilterCollection();
      // The same version is used for writing and reading, and the result is read into a new, empty
      // collection.
      read.FromParameter( version, filters.ToParameter( version ) );

      Assert.Equal( 2, read.Count );
      Assert.Equal( "Wheat", read[7].Name );
      // Values left null before writing stay null after reading back, and set values keep their
      // number, unit and representation.
      Assert.Null( read[7].MaximumYield );
      Assert.Equal( 9500, read[3].MaximumYield.SourceValue );
      Assert.Equal( "kg1ha-1", read[3].MaximumYield.SourceUnitOfMeasure.DomainID );
      Assert.Equal( "vrYieldMassPerAreaMaximum", read[3].MaximumYield.Representation.DomainID );
      Assert.Null( read[3].MinimumMoisture );
    }

    [Fact]
    public void ProviderInfoIsFoundForAKnownIdOnly()
    {
      // A known provider ID as a string finds details with a non-empty InstanceNode. A fresh
      // random Guid finds nothing and returns null.
      ProviderInfo info = ProviderDetails.GetProviderInfo( "B050528E-F328-4dd8-9E9C-71FE8153692E" );

      Assert.Equal( "RCD Target Provider", info.Name );
      Assert.Equal( new Guid( "B050528E-F328-4dd8-9E9C-71FE8153692E" ), info.Guid );
      Assert.NotEqual( Guid.Empty, info.InstanceNode );
      Assert.Null( ProviderDetails.GetProviderInfo( Guid.NewGuid() ) );
    }
  }
}
