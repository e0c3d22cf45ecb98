/*
 * Runs the writer as a host does: a summary with one field domain is published through the
 * COM-created eicWriter into a fresh temporary folder. The test then checks that the result XML
 * names the written file and that the file holds the field's name.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;
using TorraNor.COM.FODM;
using TorraNor.FODDs.eicFOD;
using Xunit;

namespace RallaRia.Tests.Fodm
{
    public class WriterTests
    {
        [Fact]
        public void WriterHandsPublishToTheOutsideWriter()
        {
            string dir = Path.Combine(Path.GetTempPath(), "eicw_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var loader = new foSummaryLoader();
            loader.AddDomainEx("F1", "North 40", FODM_DomainTypes.fodmDomainTypeField, "", "", "");

            // The host creates the writer by its ProgID; the writer creates the outside one by its own.
            GC.KeepAlive(typeof(eicWriter));
            IfoPublisher writer = (IfoPublisher)Interaction.CreateObject("eicFOD.eicWriter");
            writer.OutputPath = dir;
            Assert.True(writer.Publish(loader.Summary));

            string published = Path.Combine(dir, writer.FilenameTemplate.Value);
            Assert.Contains(published, writer.ResultXML);
            Assert.Contains("North 40", File.ReadAllText(published));
        }
    }
}
