/*
 * Checks that validating a Field that has a source node and a last-modified time but no name
 * yields exactly one fatal message, with the exact text and object name asserted below.
 */
using System;
using System.Collections;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.Utilities;
using Xunit;

namespace RallaRia.Tests.RcdCommon
{
    public class NamedEntityValidationTests
    {
        [Fact]
        public void ValidateReportsAFieldWithoutAName()
        {
            Field field = new Field();
            field.SourceNode = Guid.NewGuid();
            field.LastModified = DateTime.Now;

            ArrayList messages = field.Validate();

            ValidationMessage message = Assert.Single(messages.ToArray(), m => ((ValidationMessage)m).Severity == Severity.Fatal) as ValidationMessage;
            Assert.Equal("Each LoggedData or Connector node must have a Name.", message.Message);
            Assert.Equal("Field", message.ObjectName);
        }
    }
}
