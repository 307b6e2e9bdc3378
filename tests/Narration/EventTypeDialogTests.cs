/*
 * Works the event-type form through its private controls: a new entry saves a trimmed, active
 * message, then an edit form opened on the saved ID loads it, takes new text and a cleared active
 * box, and saves on Enter.
 */
using System.Reflection;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Narration;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.Narration
{
    /// <summary>
    /// The event-type dialog as a user works it: type a message and save, then open the type
    /// again, change it and press Enter.
    /// </summary>
    public class EventTypeDialogTests
    {
        private static T Field<T>(Form Form, string Name)
        {
            return (T)Form.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        [Fact]
        public void TheDialogSavesANewTypeAndAnEdit()
        {
            TestDatabase.UseProgramSchema("narration_dialog");

            frmEventType add = new frmEventType(BLShared.UIModes.NewEntry);
            add.Show();
            // Leading and trailing spaces are expected to be trimmed on save.
            Field<TextBox>(add, "txtEventTypeMessage").Text = "  Bearing replaced ";
            Field<Button>(add, "cmdSave").PerformClick();
            Assert.Equal(BLShared.UIStatus.Completted, add.CurrentStatus);
            EventType saved = new NarrativeDataAccess().GetEventTypes()[0];
            Assert.Equal("Bearing replaced", saved.Message);
            Assert.True(saved.Active);

            frmEventType edit = new frmEventType(BLShared.UIModes.EditEntry, (int)saved.ID);
            edit.Show();
            Assert.Equal("Bearing replaced", Field<TextBox>(edit, "txtEventTypeMessage").Text);
            // Opening for edit loads the values without changing the status.
            Assert.Equal(BLShared.UIStatus.None, edit.CurrentStatus);
            Field<TextBox>(edit, "txtEventTypeMessage").Text = "Belt replaced";
            Field<CheckBox>(edit, "chkEventTypeActive").Checked = false;
            // OnKeyDown is protected on Control, so it is invoked by reflection to act as an Enter
            // key press on the form.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { new KeyEventArgs(Keys.Enter) });

            Assert.Equal(BLShared.UIStatus.Completted, edit.CurrentStatus);
            EventType read = new NarrativeBusinessLogic().RetrieveEventType((int)saved.ID);
            Assert.Equal("Belt replaced", read.Message);
            Assert.False(read.Active);
            // Still one event type, so the edit updated the saved row instead of adding one.
            Assert.Single(new NarrativeDataAccess().GetEventTypes());
        }
    }
}
