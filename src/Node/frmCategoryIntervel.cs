/*
 * Shows a modal choice of a whole-number interval and its unit. The constructor fills the unit
 * list from the interval enum. The OK and Cancel handlers record the outcome in CurrentStatus and
 * CurrentCategoryDetail before closing, so a caller reads those after the dialog closes.
 * CurrentCategoryDetail stays null unless OK was pressed.
 */
using System;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// Asks for a measurement interval and its unit (hours, days, weeks, months). On OK,
    /// CurrentStatus is Completted and CurrentCategoryDetail holds CategoryIntervel and IntervelType.
    /// </summary>
    public partial class frmCategoryIntervel : Form
    {
        public BLShared.UIStatus CurrentStatus { get; private set; }
        public CategoryDetail CurrentCategoryDetail { get; private set; }

        public frmCategoryIntervel()
        {
            InitializeComponent();
            CurrentStatus = BLShared.UIStatus.None;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCategoryIntervel));
            // Each enum member except None becomes an item, in the enum's declared order. Its
            // display text is looked up in the form's resources under the member name, for the
            // current UI culture.
            foreach (NodeBusinessLogic.CategoryIntervels type in Enum.GetValues(typeof(NodeBusinessLogic.CategoryIntervels)))
            {
                if (type != NodeBusinessLogic.CategoryIntervels.None)
                {
                    cboIntervelType.Items.Add(new IntervelItem(type, resources.GetString(type.ToString(), BLShared.CurrentUICulture)));
                }
            }
            // Preselects the item whose list position equals Week's numeric value.
            cboIntervelType.SelectedIndex = (int)NodeBusinessLogic.CategoryIntervels.Week;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            CurrentCategoryDetail = new CategoryDetail();
            // The up-down value is a decimal, and the cast drops any fraction, e.g. 2.5 becomes 2.
            CurrentCategoryDetail.CategoryIntervel = (int)nudIntervel.Value;
            CurrentCategoryDetail.IntervelType = ((IntervelItem)cboIntervelType.SelectedItem).Type;
            CurrentStatus = BLShared.UIStatus.Completted;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            CurrentStatus = BLShared.UIStatus.UserCanceled;
            Close();
        }

        /// <summary>
        /// An interval unit with its display text.
        /// </summary>
        private class IntervelItem
        {
            public readonly NodeBusinessLogic.CategoryIntervels Type;
            private readonly string _Text;

            public IntervelItem(NodeBusinessLogic.CategoryIntervels Type, string Text)
            {
                this.Type = Type;
                _Text = Text;
            }

            public override string ToString()
            {
                return _Text;
            }
        }
    }
}
