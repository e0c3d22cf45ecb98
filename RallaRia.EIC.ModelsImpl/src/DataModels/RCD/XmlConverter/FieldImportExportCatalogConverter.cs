/*
 * Rewrites a loaded field import/export spatial catalog so that its elements carry the namespaces
 * the rest of the conversion expects. DoConversion first notes whether the catalog declared its
 * own namespace. It then retargets SpatialCatalog elements, clears the namespace of the top-level
 * sections, and moves selected Setup, SpatialItems, HeadLand and Boundary children into the Setup,
 * base or catalog namespace. The bool it returns is the same flag that PostProcessor, handed to
 * the base constructor, reads from a bool context to decide whether to strip the catalog's xmlns
 * declarations from the output text.
 */
using System.Xml;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter
{
    public class FieldImportExportCatalogConverter : XmlConverter
    {
        /// <summary>
        /// Namespace of the catalog itself; it is used when moving HeadLand and Boundary children,
        /// and it is the value of the xmlns attribute that AddNamespace writes and PostProcessor
        /// removes.
        /// </summary>
        private const string NsUri = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport";

        // The SpatialProjection element in the FieldImportExport XML belongs to a different namespace from the other elements.
        private const string SetupNsUri = "urn:schemas-rallaria-com:RCD:Setup";
        /// <summary>
        /// Namespace given to every SpatialProjection element by UpdateAbLineSpatialProjection.
        /// </summary>
        private const string SpatialBaseUri = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base";


        public FieldImportExportCatalogConverter(string filePath)
            : base(filePath,
                   null,
                   PostProcessor)
        {
        }

        protected override object DoConversion(XmlDocument doc)
        {
            // Computed before any element is altered, so it describes the document as loaded;
            // every ClearNamespace call, the final AddNamespace and the return value depend on it.
            var containsNamespace = ContainsNamespace(doc);

            ChangeElementsPrefix(doc, "SpatialCatalog", NsUri, SpatialCatalog7.Namespace);
            ChangeElementsNamespace(doc, "SpatialCatalog", NsUri, null);

            // Only the children of each top-level node are matched by name here, so same-named
            // elements deeper in the tree are not cleared by this loop.
            foreach (XmlNode rootNode in doc.ChildNodes)
            {
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    if (node.Name == "FileSchemaVersion" || node.Name == "SourceApp")
                    {
                        ClearNamespace(node, containsNamespace);
                        continue;
                    }

                    if (node.Name == "Setup")
                    {
                        ClearNamespace(node, containsNamespace);
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            // Only these four Setup children move to the Setup namespace; any
                            // other child keeps the namespace it has.
                            if (childNode.Name == "FileSchemaVersion" ||
                                childNode.Name == "Participant" ||
                                childNode.Name == "Farm" ||
                                childNode.Name == "Field")
                            {
                                ChangeNamespace(childNode, SetupNsUri, false);
                            }
                        }
                        continue;
                    }

                    if (node.Name == "SpatialItems")
                    {
                        ClearNamespace(node, containsNamespace);
                        // Searches the whole document rather than this node, so every
                        // SpatialProjection element anywhere gets the base namespace; a second
                        // SpatialItems section just repeats the same work.
                        UpdateAbLineSpatialProjection(doc);
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            // If we parsed this as a Boundary with respect to the default namespace, and are saving it as
                            // a Headland (which uses the specified namespace), then we have additional work to do.
                            // This only occurs when you import a headland and the ImportExport XML.
                            if (childNode.Name == "HeadLand")
                            {
                                ChangeNamespace(childNode, NsUri, true);
                            }
                            // However, we may sometimes parse something as a headland that is correctly a Boundary.  Here,
                            // we need to change the namespace of some Headland-specific elements on the descendent Boundaries.
                            // This occurs for Headlands that were exported from Command Center.
                            else if (childNode.Name == "Boundary")
                            {
                                foreach (XmlNode innerChildNode in childNode.ChildNodes)
                                {
                                    if (innerChildNode.Name == "NameIDPair" || innerChildNode.Name == "HeadlandLookup")
                                    {
                                        ChangeNamespace(innerChildNode, NsUri, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The xmlns attribute is added only after the rewrite, so the value returned below
            // still records the document's original state.
            if (!containsNamespace)
            {
                AddNamespace(doc);
            }

            return containsNamespace;
        }

        private static void UpdateAbLineSpatialProjection(XmlDocument doc)
        {
            foreach (XmlNode node in doc.GetElementsByTagName("SpatialProjection"))
            {
                ChangeNamespace(node, SpatialBaseUri, false);
            }
        }

        /// <summary>
        /// Returns false as soon as one SpatialCatalog element lacks an xmlns attribute; a document
        /// with no SpatialCatalog element counts as already having the namespace.
        /// </summary>
        private static bool ContainsNamespace(XmlDocument doc)
        {
            foreach (XmlNode node in doc.GetElementsByTagName("SpatialCatalog"))
            {
                if (node.Attributes != null && node.Attributes["xmlns"] == null) return false;
            }

            return true;
        }

        /// <summary>
        /// Only elements without an xmlns attribute receive one, so an existing declaration is
        /// neither duplicated nor overwritten.
        /// </summary>
        private static void AddNamespace(XmlDocument doc)
        {
            foreach (XmlNode node in doc.GetElementsByTagName("SpatialCatalog"))
            {
                if (node.Attributes != null && node.Attributes["xmlns"] == null)
                {
                    var attr = doc.CreateAttribute("xmlns");
                    attr.Value = NsUri;
                    node.Attributes.Append(attr);
                }
            }
        }

        /// <summary>
        /// A document that declared the namespace passes null as the target namespace, and one that
        /// did not passes an empty string.
        /// </summary>
        private static void ClearNamespace(XmlNode node, bool containsNamespace)
        {
            ChangeNamespace(node, containsNamespace ? null : "", false);
        }

        /// <summary>
        /// A context that is not a bool is treated as true; then every literal xmlns declaration of
        /// NsUri is removed from the text, while false returns the text unchanged.
        /// </summary>
        private static string PostProcessor(string text, object context)
        {
            var containsNamespace = true;
            if (context is bool)
            {
                containsNamespace = (bool)context;
            }

            return !containsNamespace ? text : RemoveAllInstances(text, string.Format(@"xmlns=""{0}""", NsUri));
        }
    }
}
