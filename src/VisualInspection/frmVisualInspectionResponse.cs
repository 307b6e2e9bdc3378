/*
 * Lets the operator record a visual inspection response for one tree node. The constructor builds
 * the designer controls, loads the node's inspections into the first combo and sets the response
 * time to now. Choosing an inspection raises ValueChanged, which rebinds the issues combo to that
 * inspection's issues and moves focus there. Saving validates both required combos, builds a
 * response from the selected inspection, issue, time and operator, and closes the form only if the
 * business logic reports success.
 */
namespace UltraWave_Suite.VisualInspection
{
    #region Using Declarations


    #endregion

    public partial class frmVisualInspectionResponse : System.Windows.Forms.Form
    {

        #region Private Fields

        private Base_Classes.BLShared.UIModes _CurrentMode;
        private Base_Classes.BLShared.UIStatus _CurrentStatus;
        private Operator.Operator _CurrentOperator;
        private bool _TreeRefreshNeeded;

        // To retrieve UI text in the right language
        private System.Resources.ResourceManager _ResManager = new System.Resources.ResourceManager(
            "UltraWave_Suite.VisualInspection.Strings", System.Reflection.Assembly.GetExecutingAssembly());

        private System.Guid _uid = System.Guid.Empty;

        /// <summary>
        /// Used as the filter when loading inspections and stored as the saved response's NodeID.
        /// </summary>
        private int? _TreeNodeID    = null;

        #endregion

        #region Private Business Logic managers

        VisualInspectionBusinessLogic m_BL = new VisualInspectionBusinessLogic();

        Operator.OperatorBusinessLogic _OperatorManager =
            new Operator.OperatorBusinessLogic();

        #endregion

        #region Constructor

        public frmVisualInspectionResponse(int TreeNodeID)
        {
            _CurrentMode    = Base_Classes.BLShared.UIModes.NewEntry;
            _CurrentStatus  = Base_Classes.BLShared.UIStatus.None;
            _TreeNodeID     = TreeNodeID;

            _CurrentOperator = _OperatorManager.RetrieveOperator(1);

            // Must run first, because the Init methods configure the combos it creates.
            InitializeComponent();

            InitCmbVisualInspections();
            // Relies on m_VisualInspections being loaded already; with no inspection selected yet,
            // it binds nothing.
            InitCmbIssues();

            dtpResponsedOn.FormatProvider = Base_Classes.BLShared.PCCulture;
            // Replaces the 1900 placeholder that the designer sets.
            dtpResponsedOn.DateTime = System.DateTime.Now;

            // With exactly one inspection, selecting it raises ValueChanged, which fills the
            // issues combo without user action.
            if (cmbVisualInspections.Rows.Count == 1)
            {
                cmbVisualInspections.PerformAction(Infragistics.Win.UltraWinGrid.UltraComboAction.FirstRowAndClose);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Stays false unless a save succeeds; it is then copied from the business logic.
        /// </summary>
        public bool TreeRefreshNeeded
        {
            get { return _TreeRefreshNeeded; }
        }

        public int? VisualInspectionID
        {
            get
            {
                // Null while no inspection is chosen, which makes InitCmbIssues skip binding.
                return (cmbVisualInspections.Value == null) ? null : (int?)System.Convert.ToInt32(cmbVisualInspections.Value);
            }
        }

        public int? IssueID
        {
            get
            {
                return (cmbIssues.Value == null) ? null : (int?)System.Convert.ToInt32(cmbIssues.Value);
            }
        }

        public VisualInspection SelectedVisualInspection
        {
            get { return m_VisualInspections.GetByID(VisualInspectionID); }
        }

        #endregion
    }
}
