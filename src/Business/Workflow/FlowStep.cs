/*
 * Loads one step of a flow by flow and step number and walks the flow through EStepAction rows.
 * Actions whose JumpStep points here give the previous steps; this step's own actions with a
 * positive JumpStep give the next ones. Every navigation property runs fresh queries and builds
 * new FlowStep objects, each loading its own row. Results come back as arrays, or null when
 * nothing matches.
 */
using System.Collections;
using System.Collections.Generic;
using BelleRia.Ado;
using BelleRia.Entities.Workflow;

namespace BelleRia.Business.Workflow
{
    /// <summary>
    /// 流程步骤
    /// </summary>
    public class FlowStep
    {
        private EFlowStep Information;

        public FlowStep(long flowId, long stepId)
        {
            ArrayList list = Runtime.GetFactory().GetObjectSet(typeof(EFlowStep), "FlowID=@FlowID AND StepID=@StepID", null, Ids(flowId, stepId));
            // When no row matches, an unsaved EFlowStep with the given numbers is used instead, so
            // Info is never null.
            Information = list != null ? (EFlowStep)list[0] : new EFlowStep { FlowID = flowId, StepID = stepId };
        }

        public EFlowStep Info
        {
            get { return Information; }
        }

        /// <summary>
        /// 操作跳转到本步骤的步骤,没有时为 null
        /// </summary>
        public FlowStep[] PreSteps
        {
            // Here @StepID is compared with JumpStep, and the source steps are ordered by their
            // StepID.
            get { return Steps("FlowID=@FlowID AND JumpStep=@StepID", "StepID", false); }
        }

        /// <summary>
        /// 本步骤的操作跳转到的步骤,没有时为 null
        /// </summary>
        public FlowStep[] AftSteps
        {
            get { return Steps("FlowID=@FlowID AND StepID=@StepID AND JumpStep>0", "JumpStep", true); }
        }

        public bool IsEnd
        {
            get { return Information.StepFlag == (int)StepFlagType.End; }
        }

        /// <summary>
        /// 步骤的处理人,没有时为 null
        /// </summary>
        public StepUser[] Users
        {
            get
            {
                // Handlers are ordered by their row ID.
                ArrayList list = Runtime.GetFactory().GetObjectSet(typeof(EStepUser), "FlowID=@FlowID AND StepID=@StepID", "ID", Ids(Information.FlowID, Information.StepID));
                if (list == null)
                    return null;
                StepUser[] users = new StepUser[list.Count];
                for (int i = 0; i < list.Count; i++)
                    users[i] = new StepUser((EStepUser)list[i]);
                return users;
            }
        }

        private FlowStep[] Steps(string condition, string orderBy, bool jump)
        {
            ArrayList actions = Runtime.GetFactory().GetObjectSet(typeof(EStepAction), condition, orderBy, Ids(Information.FlowID, Information.StepID));
            if (actions == null)
                return null;
            List<long> ids = new List<long>();
            List<FlowStep> steps = new List<FlowStep>();
            foreach (EStepAction action in actions)
            {
                // jump picks the target step, otherwise the source step; with actions jumping to
                // 2, 2 and 3 the result holds steps 2 and 3 once each, in first-seen order.
                long id = jump ? action.JumpStep : action.StepID;
                if (!ids.Contains(id))
                {
                    ids.Add(id);
                    steps.Add(new FlowStep(Information.FlowID, id));
                }
            }
            return steps.ToArray();
        }

        private static ParameterList Ids(long flowId, long stepId)
        {
            // @FlowID and @StepID are the names every condition in this class uses.
            ParameterList pl = new ParameterList();
            pl.addParameter("@FlowID", flowId);
            pl.addParameter("@StepID", stepId);
            return pl;
        }
    }

    /// <summary>
    /// 步骤的处理人
    /// </summary>
    public class StepUser
    {
        public StepUser(EStepUser info)
        {
            Info = info;
        }

        public EStepUser Info { get; private set; }
    }
}
