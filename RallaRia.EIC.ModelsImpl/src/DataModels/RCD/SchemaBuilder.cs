using System.Collections.Generic;
using RallaRia.Core.Util;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD
{
    /// <summary>
    /// The schema versions of one display, read from the version attribute of the display's
    /// schemas (SchemaLoader); the content versions of the representation and unit systems are
    /// the same for every display. A file that every display reads alike (no display) takes the
    /// setup version of the common schemas (SchemaVersions).
    /// </summary>
    public sealed class SchemaBuilder
    {
        private static readonly Dictionary<DisplayInfo, SchemaBuilder> _instances = new Dictionary<DisplayInfo, SchemaBuilder>();

        private static SchemaBuilder _common;

        private readonly BasicVersionInfoType _setupVersion;

        private SchemaBuilder(DisplayInfo displayInfo)
        {
            _setupVersion = displayInfo == null
                ? new BasicVersionInfoType(SchemaVersions.SetupVersion.Major, SchemaVersions.SetupVersion.Minor)
                : ReadVersion(new SchemaLoader(displayInfo).RCDFieldDocSetup);
        }

        public static SchemaBuilder GetInstance(DisplayInfo displayInfo)
        {
            lock (_instances)
            {
                if (displayInfo == null)
                {
                    return _common ?? (_common = new SchemaBuilder(null));
                }
                SchemaBuilder builder;
                if (!_instances.TryGetValue(displayInfo, out builder))
                {
                    builder = new SchemaBuilder(displayInfo);
                    _instances[displayInfo] = builder;
                }
                return builder;
            }
        }

        public IVersionInfo SetupVersion
        {
            get { return _setupVersion; }
        }

        public IVersionInfo RepresentationSystemContentVersion
        {
            get { return SchemaVersions.RepresentationSystemContentVersion; }
        }

        public IVersionInfo UnitSystemContentVersion
        {
            get { return SchemaVersions.UnitSystemContentVersion; }
        }

        private static BasicVersionInfoType ReadVersion(string xsd)
        {
            Dictionary<int, int> version = XmlUtil.GetXsdFileSchemaVersion(xsd);
            return new BasicVersionInfoType(version[0], version[1]);
        }
    }
}
