using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>
    /// This class has methods for validating RCD documents against the RCD schemas.
    /// </summary>
    class SchemaValidation
    {
        /// <summary>
        /// Reads a stream of xml data and validates it against the supplied schemas.  Validation
        /// events are reported to the supplied handler.
        /// </summary>
        /// <param name="stream">The data to validate</param>
        /// <param name="schemas">The schemas to validate against</param>
        /// <param name="handler">Receives the validation events</param>
        /// <param name="validationFlags">The schema validation flags to use</param>
        internal void Validate(Stream stream, XmlSchemaSet schemas, ValidationEventHandler handler, XmlSchemaValidationFlags validationFlags)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                ValidationType = ValidationType.Schema,
                Schemas = schemas
            };
            // The handler receives both errors and warnings; with no handler, an error throws
            // XmlSchemaValidationException from Read.
            settings.ValidationEventHandler += handler;

            settings.ValidationFlags = validationFlags;

            // Disposing the reader may also close the stream it was given.
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                // Parse the document and validate each node
                while (reader.Read())
                {
                }
            }
        }

        /// <summary>
        /// Validates a stream of xml data against the supplied schemas, processing identity constraints
        /// and allowing xml attributes.
        /// </summary>
        /// <param name="stream">The data to validate</param>
        /// <param name="schemas">The schemas to validate against</param>
        /// <param name="handler">Receives the validation events</param>
        internal void Validate(Stream stream, XmlSchemaSet schemas, ValidationEventHandler handler)
        {
            // Warnings are not requested, so the handler sees only errors.
            Validate(stream, schemas, handler,
                     XmlSchemaValidationFlags.ProcessIdentityConstraints
                     | XmlSchemaValidationFlags.AllowXmlAttributes);
        }

    }
}
