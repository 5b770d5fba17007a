/*
 * Wraps one EStepAction row and derives from it the step it belongs to, the step it jumps to and
 * what kind of move it is.
 */
using BelleRia.Entities.Workflow;

namespace BelleRia.Business.Workflow
{
    /// <summary>
    /// 流程步骤的操作
    /// </summary>
    public class Action
    {
        private EStepAction Information;

        public Action() : this(null)
        {
        }

        public Action(EStepAction info)
        {
            // A null info becomes an empty EStepAction, so Info is never null.
            Information = info ?? new EStepAction();
        }

        public EStepAction Info
        {
            get { return Information; }
        }

        public bool IsPersistent
        {
            // Insert assigns IDs from 1, so a positive ID marks a stored row.
            get { return Information.ID > 0; }
        }

        public FlowStep CurrStep
        {
            // Each access builds a new FlowStep, which queries the database.
            get { return new FlowStep(Information.FlowID, Information.StepID); }
        }

        /// <summary>
        /// 操作跳转到的步骤
        /// </summary>
        public FlowStep AftStep
        {
            get { return new FlowStep(Information.FlowID, Information.JumpStep); }
        }

        public bool IsGoForward
        {
            // GoForwardNoBack also counts as going forward.
            get { return Information.ActionFlag == (int)ActionFlagType.GoForward || Information.ActionFlag == (int)ActionFlagType.GoForwardNoBack; }
        }

        public bool IsRepeat
        {
            get { return Information.ActionFlag == (int)ActionFlagType.Repeat; }
        }

        /// <summary>
        /// 操作后本环节的状态
        /// </summary>
        public OperatorStatusType AftStepStatus
        {
            get { return (OperatorStatusType)Information.AftStepStatus; }
        }
    }
}
