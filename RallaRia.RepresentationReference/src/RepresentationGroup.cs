/*
 * Lists the members of a named representation group from the live catalogue's XML, looked up
 * afresh each time. RepresentationGroupInstanceList holds one group object per domain ID. Reading
 * Representations queries RepresentationManager.Instance.XmlContents for that group's
 * RepresentationRef elements. It then yields the catalogue representation that each one names.
 * Nothing is cached, so every enumeration reflects the catalogue as it stands at that moment.
 */
using System.Collections.Generic;
using System.Xml;
using RallaRia.RepresentationSystem;

namespace RallaRia.RepresentationReference
{
    /// <summary>
    /// A named set of representations, read from a RepresentationGroup element of the live
    /// catalogue (RepresentationManager.XmlContents): each RepresentationRef names one member.
    /// </summary>
    public class RepresentationGroup
    {
        private readonly string _domainID;

        public RepresentationGroup(string domainID)
        {
            _domainID = domainID;
        }

        public string DomainID
        {
            get { return _domainID; }
        }

        /// <summary>
        /// The body is an iterator, so the query runs only when the caller enumerates, and it runs
        /// again on every enumeration.
        /// </summary>
        public IEnumerable<Representation> Representations
        {
            get
            {
                RepresentationManager manager = RepresentationManager.Instance;
                // In XPath 1.0 a name without a prefix matches only elements that have no
                // namespace, so the catalogue's namespace is bound to "ns" for the query to find
                // anything.
                XmlNamespaceManager nsManager = new XmlNamespaceManager(manager.XmlContents.NameTable);
                nsManager.AddNamespace("ns", RepresentationManager.DefaultNameSpace);
                // Refs come back in document order; any group element carrying this domainID
                // contributes, and no match gives an empty sequence.
                XmlNodeList refs = manager.XmlContents.SelectNodes(
                    "//ns:RepresentationGroup[@domainID='" + _domainID + "']/ns:RepresentationRef", nsManager);
                foreach (XmlNode node in refs)
                {
                    Representation representation = manager.Representations[node.Attributes["representation"].Value];
                    // A ref naming a representation the catalogue lacks is skipped, so the
                    // sequence never holds null.
                    if (representation != null)
                    {
                        yield return representation;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The groups that the code names.
    /// </summary>
    public static class RepresentationGroupInstanceList
    {
        public static readonly RepresentationGroup rgSeedsPerPackageSeeds = new RepresentationGroup("rgSeedsPerPackageSeeds");
        public static readonly RepresentationGroup rgSeedsPerPackageWeight = new RepresentationGroup("rgSeedsPerPackageWeight");
        public static readonly RepresentationGroup rgHarvestYieldMaximum = new RepresentationGroup("rgHarvestYieldMaximum");
    }
}
