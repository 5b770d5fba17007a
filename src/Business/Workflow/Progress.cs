/*
 * Wraps one workflow instance. The constructor loads the EProgress row with the given ProgressID
 * through the shared Runtime factory. When that query returns null, it uses a new unsaved entity
 * that holds only the ID. BeginActivity chains two queries off that row. It finds the flow's begin
 * step by FlowID and StepFlag, then finds this instance's sub-progress at that step and wraps it
 * in an Activity. If no sub-progress exists, it wraps a new unsaved ESubProgress at that step
 * instead.
 */
using System.Collections;
using BelleRia.Ado;
using BelleRia.Entities.Workflow;

namespace BelleRia.Business.Workflow
{
    /// <summary>
    /// 流程实例
    /// </summary>
    public class Progress
    {
        private EProgress Information;

        public Progress(long progressId)
        {
            ParameterList pl = new ParameterList();
            pl.addParameter("@ProgressID", progressId);
            ArrayList list = Runtime.GetFactory().GetObjectSet(typeof(EProgress), "ProgressID=@ProgressID", null, pl);
            Information = list != null ? (EProgress)list[0] : new EProgress { ProgressID = progressId };
        }

        public EProgress Info
        {
            get { return Information; }
        }

        /// <summary>
        /// 本实例在流程开始步骤的环节
        /// </summary>
        public Activity BeginActivity
        {
            get
            {
                ParameterList pl = new ParameterList();
                pl.addParameter("@FlowID", Information.FlowID);
                pl.addParameter("@StepFlag", (int)StepFlagType.Begin);
                ArrayList steps = Runtime.GetFactory().GetObjectSet(typeof(EFlowStep), "FlowID=@FlowID AND StepFlag=@StepFlag", "StepID", pl);
                // With no begin step stored, stepId falls back to 0, and the next query looks for
                // sub-progress rows at StepID 0.
                long stepId = steps != null ? ((EFlowStep)steps[0]).StepID : 0;

                pl = new ParameterList();
                pl.addParameter("@ProgressID", Information.ProgressID);
                pl.addParameter("@StepID", stepId);
                ArrayList activities = Runtime.GetFactory().GetObjectSet(typeof(ESubProgress), "ProgressID=@ProgressID AND StepID=@StepID", "SubProgressID", pl);
                if (activities != null)
                    return new Activity((ESubProgress)activities[0]);
                // This fallback is not inserted anywhere; it only carries the instance, flow and
                // step so the Activity can still be built.
                return new Activity(new ESubProgress { ProgressID = Information.ProgressID, FlowID = Information.FlowID, StepID = stepId });
            }
        }
    }
}
