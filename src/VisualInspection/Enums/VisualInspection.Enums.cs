/*
 * Enumerations for inspection attention and response states.
 */
namespace UltraWave_Suite.VisualInspection.Enums
{
    public enum AttentionLevel
    {
        Undefined,
        OK,
        Info,
        Warning,
        Danger
    }

    public enum ResponseStatus
    {
        InactiveInspection,
        InactiveIssue,
        UnassignedInspection,
        Resolved,
        Open,
    }

    public enum ResponseActivityLevel
    {
        Pending,
        /// <summary>
        /// Waiting has the same value as Pending (0), so the two cannot be told apart at runtime;
        /// NotPending stays 1 and Overdue 2.
        /// </summary>
        Waiting = Pending,
        NotPending,
        Overdue,
    }

}
