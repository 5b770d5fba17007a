/*
 * Tests the workflow classes against a flow stored through the shared Runtime factory: Activity's
 * action, read and undo methods, and FlowStep and Action navigation. StoreFlow rebuilds the
 * database and inserts a two-step flow with one action each way, plus instance 100 and its first
 * sub-progress. Reload and ActionOf read entities back through the factory, so assertions see what
 * was saved.
 */
using BelleRia.Business.Workflow;
using BelleRia.Entities.Workflow;
using Xunit;

namespace BelleRia.Tests
{
    public class WorkflowTests
    {
        /// <summary>
        /// Flow 1: step 1 (begin) --action 1, forward--> step 2 (end); step 2 --action 2, repeat--> step 1.
        /// Progress 100 has its first sub-progress at step 1, waiting.
        /// </summary>
        private static ESubProgress StoreFlow()
        {
            Database.Reset();
            var factory = Runtime.GetFactory();
            factory.Insert(new EFlowStep { FlowID = 1, StepID = 1, StepFlag = (int)StepFlagType.Begin, WakeStatus = "00" });
            factory.Insert(new EFlowStep { FlowID = 1, StepID = 2, StepFlag = (int)StepFlagType.End, WakeStatus = "00" });
            factory.Insert(new EStepAction { FlowID = 1, StepID = 1, ActionID = 1, ActionFlag = (int)ActionFlagType.GoForward, JumpStep = 2, AftStepStatus = (int)OperatorStatusType.Finish, Relationship = '0' });
            factory.Insert(new EStepAction { FlowID = 1, StepID = 2, ActionID = 2, ActionFlag = (int)ActionFlagType.Repeat, JumpStep = 1, AftStepStatus = (int)OperatorStatusType.Repeat, Relationship = '1' });
            factory.Insert(new EProgress { ProgressID = 100, FlowID = 1, BusinessID = 5, Title = "Leave request" });
            ESubProgress first = new ESubProgress { ProgressID = 100, SubProgressID = 1, FlowID = 1, StepID = 1, OperatorStatus = (int)OperatorStatusType.Wait };
            factory.Insert(first);
            return first;
        }

        private static ESubProgress Reload(long id)
        {
            // ID is set on the entity by Insert and is what reloading uses; a deleted row comes
            // back as null.
            return (ESubProgress)Runtime.GetFactory().GetObject(typeof(ESubProgress), "ID=" + id);
        }

        private static Action ActionOf(long actionId)
        {
            return new Action((EStepAction)Runtime.GetFactory().GetObject(typeof(EStepAction), "ActionID=" + actionId));
        }

        [Fact]
        public void DoActionRecordsStatusAdviceAndUserAndReadSetsUnRead()
        {
            ESubProgress stored = StoreFlow();
            // Wrapping the reloaded row, not the object given to Insert, makes the checks run on
            // what the database holds.
            Activity activity = new Activity(Reload(stored.ID));
            Assert.True(activity.IsPersistent);
            Assert.True(activity.IsBegin);
            Assert.False(activity.IsEnd);
            Assert.Equal((int)StepFlagType.Begin, activity.CurrStep.Info.StepFlag);
            Assert.Equal("Leave request", activity.CurrProgress.Info.Title);

            // Action 2 is defined on step 2, not on this activity's step 1; doAction returns false
            // and the stored status stays Wait.
            Assert.False(activity.doAction(ActionOf(2), new EInformation { Advice = "wrong step", UserId = 9 }, 0));
            Assert.Equal((int)OperatorStatusType.Wait, Reload(stored.ID).OperatorStatus);

            // Success writes the action's after-status Finish and the submitted advice, user and
            // message. The waking user is stored as the text "4", WakeCount becomes 1 and DealDate
            // is about now.
            Assert.True(activity.doAction(ActionOf(1), new EInformation { Advice = "agreed", UserId = 9, MessageID = 3, WakeUserID = 4 }, 0));
            ESubProgress row = Reload(stored.ID);
            Assert.Equal((int)OperatorStatusType.Finish, row.OperatorStatus);
            Assert.Equal("agreed", row.Advice);
            Assert.Equal(9L, row.UserID);
            Assert.Equal(3L, row.MessageID);
            Assert.Equal("4", row.WakeUserID);
            Assert.Equal(1, row.WakeCount);
            Assert.True(row.DealDate > System.DateTime.Now.AddMinutes(-5));
            Assert.True(new Activity(row).IsEnd);

            Assert.True(activity.read());
            // read sets the UnRead bit; masking Flag with it checks that bit alone.
            Assert.Equal((int)WorkflowConst.ActivityFlagType.UnRead, Reload(stored.ID).Flag & (int)WorkflowConst.ActivityFlagType.UnRead);
        }

        [Fact]
        public void UndoAtAStepThatNoStepLeadsToRemovesItsActivity()
        {
            StoreFlow();
            // Step 3 is a second begin step that no action jumps to, so undoing its lone activity
            // deletes the row and Reload returns null.
            Runtime.GetFactory().Insert(new EFlowStep { FlowID = 1, StepID = 3, StepFlag = (int)StepFlagType.Begin });
            ESubProgress lone = new ESubProgress { ProgressID = 100, SubProgressID = 2, FlowID = 1, StepID = 3 };
            Runtime.GetFactory().Insert(lone);
            Assert.True(new Activity(Reload(lone.ID)).undoAction());
            Assert.Null(Reload(lone.ID));
        }

        [Fact]
        public void StepsAndActionsFollowTheStoredFlow()
        {
            StoreFlow();
            FlowStep begin = new FlowStep(1, 1), end = new FlowStep(1, 2);
            Assert.False(begin.IsEnd);
            Assert.True(end.IsEnd);
            // Navigation follows JumpStep: action 1 leads from step 1 to 2, and action 2 leads
            // back from 2 to 1, so end has step 1 as both predecessor and successor.
            Assert.Equal(2L, Assert.Single(begin.AftSteps).Info.StepID);
            Assert.Equal(1L, Assert.Single(end.PreSteps).Info.StepID);
            Assert.Equal(1L, Assert.Single(end.AftSteps).Info.StepID);
            // Step 3 is not stored in this test, and its PreSteps is null rather than empty; the
            // begin step has no stored users either.
            Assert.Null(new FlowStep(1, 3).PreSteps);
            Assert.Null(begin.Users);

            Action forward = ActionOf(1), repeat = ActionOf(2);
            Assert.True(forward.IsGoForward);
            Assert.False(forward.IsRepeat);
            Assert.Equal(OperatorStatusType.Finish, forward.AftStepStatus);
            Assert.Equal(2L, forward.AftStep.Info.StepID);
            Assert.True(repeat.IsRepeat);
            Assert.False(repeat.IsGoForward);
            Assert.Equal(OperatorStatusType.Repeat, repeat.AftStepStatus);
            Assert.Equal('1', repeat.Info.Relationship);
        }
    }
}
