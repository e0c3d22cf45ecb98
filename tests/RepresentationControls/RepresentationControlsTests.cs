/*
 * Checks that the representation editing controls work against a real, shared variable
 * representation, and that a save which fails leaves that representation as it was. The first test
 * puts the control in a form and fills it. It then opens the default-list preference form and the
 * string-conversion form with the control as their caller, and checks that each form's list has
 * entries. The second test types text into the control's boxes and calls its private save method
 * by reflection. It expects the call to throw and then checks that the name was not changed. A
 * finally block puts the name back, because the representation instance is shared with other
 * tests.
 */
using System.Windows.Forms;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using Xunit;

namespace RallaRia.Tests.RepresentationControls
{
    /// <summary>
    /// xUnit does not run tests in the same named collection in parallel, so these tests never edit
    /// the shared representation at the same time as other tests in that collection.
    /// </summary>
    [Collection("RepresentationManager")]
    public class RepresentationControlsTests
    {
        [Fact]
        public void ControlAndFormsOpenOnARealRepresentation()
        {
            VariableRepresentation width = RepresentationInstanceList.vrEquipmentWidth;
            using (Form host = new Form())
            {
                VariableRepresentationControl control = new VariableRepresentationControl();
                host.Controls.Add(control);
                // The host form is shown before Populate, so the control already has a live window
                // when it is filled.
                host.Show();
                control.Populate(width);
                Assert.Equal("Equipment width", control.Controls.Find("vrName", true)[0].Text);

                // DefaultList with the control as Caller makes the form list the defaults for
                // width; three entries are expected.
                EditPreference defaults = new EditPreference();
                defaults.DefaultList = true;
                defaults.VariableRepresentation = width;
                defaults.Caller = control;
                defaults.Show();
                ListBox list = (ListBox)defaults.Controls.Find("vrList", true)[0];
                Assert.Equal(3, list.Items.Count);
                defaults.Close();

                RallaRia.RepresentationSystem.ToString toString = new RallaRia.RepresentationSystem.ToString();
                toString.VariableRepresentation = width;
                toString.Caller = control;
                toString.Show();
                Assert.NotEmpty(((ComboBox)toString.Controls.Find("vrTargetUOM", true)[0]).Items);
                toString.Close();
            }
        }

        /// <summary>
        /// In each row exactly one box gets text that is not a number: the first row's digits are
        /// "abc", and the second row has valid digits "8" but a minimum of "x".
        /// </summary>
        [Theory]
        [InlineData("abc", "")]
        [InlineData("8", "x")]
        public void SaveWithTextThatDoesNotConvertLeavesTheRepresentationUnchanged(string digits, string minValue)
        {
            VariableRepresentation width = RepresentationInstanceList.vrEquipmentWidth;
            string name = width.Name;
            using (Form host = new Form())
            {
                VariableRepresentationControl control = new VariableRepresentationControl();
                host.Controls.Add(control);
                control.Populate(width);
                // The name is edited first. If the save wrote the name before failing on the
                // number boxes, width.Name would read "Changed" and the assertion below would
                // fail.
                control.Controls.Find("vrName", true)[0].Text = "Changed";
                control.Controls.Find("vrUOMSpecDigits", true)[0].Text = digits;
                control.Controls.Find("vrUOMSpecMinValue", true)[0].Text = minValue;
                control.Controls.Find("vrUOMSpecMaxValue", true)[0].Text = "10";
                try
                {
                    // Invoke wraps whatever the method throws in a TargetInvocationException, so
                    // ThrowsAny of Exception is used instead of an exact exception type.
                    Assert.ThrowsAny<System.Exception>(() => typeof(VariableRepresentationControl)
                        .GetMethod("SaveTextBoxes", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(control, null));
                    Assert.Equal(name, width.Name);
                }
                finally { width.Name = name; }
            }
        }
    }
}
