/*
 * Activity wraps one ESubProgress record, which is one running step of a workflow progress, and
 * derives its state from it: status checks, its step definition, its progress, and the records of
 * its predecessor and successor steps. The public doAction overloads first remove sub-progress
 * records of the same progress that a filter selects, then load the matching EStepAction rows. For
 * each row they classify the branch with SearchBranch, set this record's status and handler data,
 * save it, and may insert a new waiting record. The jump step or the progress's begin step gets
 * that new record. save decides between update and insert from IsPersistent. setMessage sends
 * timed messages and mobile texts to the next users, reading and clearing a session entry.
 */
using System;
using System.Data ;
using System.Web;
using System.Collections ;
using System.Text;
using System.Web .UI ;
using BelleRia;
using BelleRia.Ado ;
using BelleRia.Base ;
using BelleRia.Entities ;
using BelleRia.Entities.Workflow;
using BelleRia.Business;

namespace BelleRia.Business.Workflow
{
	/// <summary>
	/// 流程运行环节
	/// </summary>
    [Serializable]
	public class Activity
	{
		#region 属性
		/// <summary>
		/// 环节运行数据信息
		/// </summary>
        private ESubProgress Information;
		/// <summary>
		/// 环节运行数据信息
		/// </summary>
		public ESubProgress Info
		{
			get { return Information; }
		}
		/// <summary>
		/// 环节是否已经实例化
		/// </summary>
		public bool IsPersistent
		{
			get 
			{
				// A record whose ID is 0 or negative counts as not stored, so save inserts it;
				// doAction, the removal in undoAction and the merged Equals all require a stored
				// record.
				return Information.ID > 0;
			}
		}
		/// <summary>
		/// 当前环节运行状态
		/// </summary>
		public OperatorStatusType Status 
		{
			get
			{
				// The stored short OperatorStatus is cast to the enum; a null record yields the
				// enum's default value instead of throwing.
				return (Information!=null?(OperatorStatusType)Information.OperatorStatus:default(OperatorStatusType));
			}
		}
		/// <summary>
		/// 当前环节是否为运行状态
		/// </summary>
		public bool IsBegin
		{
			get 
			{
				// Only Wait counts as running; CanBegin accepts such an activity at once without
				// checking its predecessors.
				return Status == OperatorStatusType.Wait;
			}
		}
		/// <summary>
		/// 当前环节是否为终止状态
		/// </summary>
		public bool IsEnd
		{
			get 
			{
				// Stop, Finish and Repeat all count as terminated; Wait and any other value do
				// not.
				return Status == OperatorStatusType.Stop || 
					Status == OperatorStatusType.Finish ||
					Status == OperatorStatusType.Repeat;
			}
		}
		/// <summary>
		/// 当前环节流程步骤信息
		/// </summary>
		public FlowStep CurrStep
		{
			get 
			{
				// Each access constructs a new FlowStep from FlowID and StepID, so callers that
				// read CurrStep several times get separate objects.
				return new FlowStep(Information.FlowID,Information.StepID);
			}
		}
		/// <summary>
		/// 当前环节相关流程实例的信息
		/// </summary>
		public Progress CurrProgress
		{
			get 
			{
				// As with CurrStep, each access builds a new Progress from ProgressID.
				return new Progress(Information.ProgressID);
			}
		}
		/// <summary>
		/// 当前环节的前续环节集合
		/// </summary>
		public Activity[] PreActivity
		{
			get 
			{
				// For each predecessor step of the current step, one ESubProgress is fetched by a
				// filter combining this record's ProgressID and SubProgressID with that step's
				// FlowID and StepID, plus an ordering. A step with no matching record is skipped.
				ArrayList array = new ArrayList();
				FlowStep[] PreSteps = CurrStep.PreSteps;
				if(PreSteps != null && PreSteps.Length > 0)
				{
					for(int i=0 ;i<PreSteps.Length ;i++)
					{
						FlowStep fsStep = PreSteps[i];

						string strWhere = w.bf("cAByAG8AZwByAGUAcwBzAEkAZAA9AA==") + this.Information.ProgressID + w.bf("IABhAG4AZAAgAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAPAA=") + this.Information.SubProgressID +
							w.bf("") + w.bf("IABhAG4AZAAgAGYAbABvAHcASQBkAD0A") + fsStep.Info.FlowID + w.bf("IABhAG4AZAAgAHMAdABlAHAASQBkAD0A") + fsStep.Info.StepID;
						string strOrderBY = w.bf("cAByAG8AZwByAGUAcwBzAEkAZAAsAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAIABEAEUAUwBDAA==");
                        ESubProgress activityInfo = Runtime.GetFactory().GetObject(typeof(ESubProgress),strWhere,strOrderBY) as ESubProgress;
						if(activityInfo != null)
						{
							array.Add(new Activity(activityInfo));
						}
					}
					// array is never null here. When no predecessor record is found the property
					// returns null rather than an empty array, so callers must null-check, as
					// CanBegin and undoAction do.
					if(array != null && array.Count > 0)
					{
						return (Activity[])array.ToArray(typeof(Activity));
					}
				}
				// Null is also the result when the current step has no predecessor steps at all.
				return null;
			}
		}
		/// <summary>
		/// 当前环节的后续环节集合
		/// </summary>
		public Activity[] AftActivity
		{
			get 
			{
				// The lookup works like PreActivity, but a successor step without a stored record
				// still gets an entry, so the result has one Activity per successor step.
				ArrayList array = new ArrayList();
				FlowStep[] AftSteps = CurrStep.AftSteps;
				if(AftSteps != null && AftSteps.Length > 0)
				{
					for(int i=0 ;i<AftSteps.Length ;i++)
					{
						FlowStep fsStep = AftSteps[i];
                        //获取已创建的环节
						string strWhere = w.bf("cAByAG8AZwByAGUAcwBzAEkAZAA9AA==") + this.Information.ProgressID + w.bf("IABhAG4AZAAgAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAPgA=") + this.Information.SubProgressID +
							w.bf("") + w.bf("IABhAG4AZAAgAGYAbABvAHcASQBkAD0A") + fsStep.Info.FlowID + w.bf("IABhAG4AZAAgAHMAdABlAHAASQBkAD0A") + fsStep.Info.StepID;
						string strOrderBY = w.bf("cAByAG8AZwByAGUAcwBzAEkAZAAsAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQA");
                        ESubProgress activityInfo = Runtime.GetFactory().GetObject(typeof(ESubProgress),strWhere,strOrderBY) as ESubProgress;
						//如果未创建环节则创建
						if(activityInfo != null)
						{
							array.Add(new Activity(activityInfo));
						}
						else
						{
							// The placeholder is filled only in memory: Wait status, StartDate set
							// to now, progress, flow and step copied. Nothing here saves it or
							// sets its ID, so it stays unstored until save is called.
							activityInfo = new ESubProgress();
							activityInfo.ProgressID = this.Information.ProgressID;
							activityInfo.FlowID = fsStep.Info.FlowID;
							activityInfo.StepID = fsStep.Info.StepID;
							activityInfo.StartDate = System.DateTime.Now;
							activityInfo.OperatorStatus = (short)OperatorStatusType.Wait;

							array.Add(new Activity(activityInfo));
						}
					}
					// Null results only when the current step has no successor steps, because
					// every successor contributes an entry.
					if(array != null && array.Count > 0)
					{	
						return (Activity[])array.ToArray(typeof(Activity));
					}
				}
				return null;
			}
		}
		/// <summary>
		/// 当前环节是否允许执行(创建新环节实例)
		/// </summary>
		public bool CanBegin
		{
			get 
			{
				// A record already in Wait may begin without any predecessor checks.
				if(IsBegin)
				{
					return true ;
				}
				bool allow = true;
				// Predecessors are checked in order and the first failure returns false. When
				// PreActivity is null the loop never runs and the result is true.
				Activity[] preActivity = this.PreActivity;
				for(int i=0 ;preActivity != null && i<preActivity.Length ;i++)
				{
					Activity activity = preActivity[i]; 
					// For a predecessor sitting at an end step, an EStepAction must exist for that
					// predecessor's flow and step with the Others action flag value.
					if(activity.CurrStep.IsEnd)
					{
						string condition = w.bf("ZgBsAG8AdwBJAGQAPQA=") + activity.Info.FlowID + w.bf("IABhAG4AZAAgAHMAdABlAHAASQBkAD0A") + activity.Info.StepID + 
							w.bf("IABhAG4AZAAgAGEAYwB0AGkAbwBuAEYAbABhAGcAIAA9AA==") + (short)WorkflowConst.ActionFalgType.Others;
                        EStepAction action = Runtime.GetFactory().GetObject(typeof(EStepAction), condition) as EStepAction;
						allow = action!=null;
					}
					else if(activity.Status!=OperatorStatusType.Finish)
					{
						string condition = w.bf("ZgBsAG8AdwBJAGQAPQA=") + activity.Info.FlowID + w.bf("IABhAG4AZAAgAHMAdABlAHAASQBkAD0A") + activity.Info.StepID + 
							w.bf("IABhAG4AZAAgAGoAdQBtAHAAUwB0AGUAcAA9AA==") + Information.StepID + w.bf("IABhAG4AZAAgAGEAYwB0AGkAbwBuAEYAbABhAGcAIABpAG4AKAA=") +
							(short)WorkflowConst.ActionFalgType.ForeGrund + w.bf("LAA=") + (short)WorkflowConst.ActionFalgType.GoForeAnHandle + w.bf("KQA=");
                        EStepAction action = Runtime.GetFactory().GetObject(typeof(EStepAction), condition) as EStepAction;
						allow = action!=null && action.Relationship == '0';
					}
					if(!allow)
						return false;
				}
				return allow;
			}
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数,创建空的环节运行数据
		/// </summary>
		public Activity()
		{
			// The empty record is not stored, so a later save inserts it under the next
			// SubProgressID.
			Information = new ESubProgress();
		}
		/// <summary>
		/// 构造函数,从环节运行数据表中取得相应环节数据信息
		/// </summary>
		/// <param name="progressId">流程实例编号</param>
		/// <param name="subProgressId">运行环节编号</param>
		public Activity(long progressId, long subProgressId)
		{
			// The record is fetched by a filter built from progressId and subProgressId.
			string condition = w.bf("cAByAG8AZwByAGUAcwBzAEkAZAAgAD0AIAA=") + progressId + w.bf("IABhAG4AZAAgAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAPQA=") + subProgressId;
            Information = Runtime.GetFactory().GetObject(typeof(ESubProgress),condition) as ESubProgress;
			// When nothing matches, an unstored record is created instead, with ProgressID and
			// FlowID copied from the Progress. StepID is left unset, so the caller must set it
			// before saving.
			if(Information == null)
			{
				Information = new ESubProgress();
				Progress progress=new Progress(progressId);
				Information.ProgressID = progress.Info.ProgressID;
				Information.FlowID = progress.Info.FlowID;
			}
		}
		/// <summary>
		/// 构造函数,从环节运行数据表中取得相应环节数据信息
		/// </summary>
		/// <param name="activityInfo">环节信息结构</param>
		public Activity(ESubProgress activityInfo)
		{
			// A null argument is replaced by an empty record, which keeps Information non-null for
			// every property.
			if(activityInfo != null)
			{
				Information = activityInfo;
			}
			else
			{
				Information = new ESubProgress();
			}
		}
		#endregion

		#region 方法
       
        /// <summary>
        /// 环节做某个操作,并移动到下一个环节运行
        /// </summary>
        /// <param name="action">操作信息</param>
        /// <param name="information">相关人及相关意见信息</param>
        /// <returns></returns>
        public bool doAction(Action action, EInformation information, int catalog)
        {
            // Nothing changes unless this record and the action are both stored and the action
            // belongs to this record's flow and step; otherwise the result is false.
            if (IsPersistent && action != null && action.IsPersistent)
            {
                if (Information.FlowID == action.Info.FlowID && Information.StepID == action.Info.StepID)
                {
                    // This updates and saves this record with the action's AftStepStatus. rtv is
                    // false if that save threw.
                    bool rtv = doAction(action.AftStepStatus, information);
                    // Only catalog 1 creates a follow-up record; other values update this record
                    // alone. SearchBranch yields 0 to 3.
                    if (catalog == 1)
                    {
                        // Forward case: a new Wait record is built for the action's JumpStep. It
                        // is saved only when its CanBegin holds; if CanBegin is false no record is
                        // created and rtv stays true.
                        if (rtv && action.IsGoForward && Status == OperatorStatusType.Finish)
                        {
                            ESubProgress info = new ESubProgress();
                            info.ProgressID = Information.ProgressID;
                            info.FlowID = Information.FlowID;
                            info.StepID = action.Info.JumpStep;
                            info.OperatorStatus = (short)OperatorStatusType.Wait;

                            Activity activity = new Activity(info);
                            if (activity.CanBegin)
                            {
                                try
                                {
                                    // A save exception turns the result into false, but this
                                    // record's status change has already been saved above.
                                    activity.save();
                                }
                                catch
                                {
                                    rtv = false;
                                }
                            }
                        }
                        else if (rtv && action.IsRepeat && Status == OperatorStatusType.Repeat)
                        {
                            ESubProgress info = new ESubProgress();
                            info.ProgressID = Information.ProgressID;
                            info.FlowID = Information.FlowID;
                            info.StepID = CurrProgress.BeginActivity.CurrStep.Info.StepID;
                            info.OperatorStatus = (short)OperatorStatusType.Wait;

                            Activity activity = new Activity(info);
                            try
                            {
                                activity.save();
                            }
                            catch
                            {
                                rtv = false;
                            }
                        }
                    }
                    return rtv;
                }
            }
            return false;
        }

        
        /// <summary>
        /// This loads the EStepAction rows selected by a filter containing ac's FlowID and StepID.
        /// It returns true as soon as one row has Relationship '1'; a null or empty set, or no such
        /// row, gives false.
        /// </summary>
        private bool isOnlyOne(ESubProgress ac)
        {
            bool rtv = false;
            string condition3 = w.bf("") + ac.FlowID + w.bf("IABhAG4AZAAgAGoAdQBtAHAAcwB0AGUAcAA9AA==") + ac.StepID + w.bf("IABhAG4AZAAgAGEAYwB0AGkAbwBuAHQAeQBwAGUAPAA+ADMA");
            ArrayList action = Runtime.GetFactory().GetObjectSet(typeof(EStepAction), condition3);
            if (action != null)
            {
                foreach (EStepAction ea in action)
                {
                    if (ea.Relationship.Equals('1'))
                    {
                        rtv = true;
                        break;
                    }
                    else
                    {
                        rtv = false;
                    }
                }
                
            }
            return rtv;
        }
        /// <summary>
        /// Returns 0 when the action's step has no successors. It returns 1 when there are several
        /// successors, or a single successor whose only predecessor is this step. When the single
        /// successor has several predecessors, each predecessor other than the action's step
        /// decides the value in turn, and the last one examined wins.
        /// </summary>
        private int SearchBranch(Action action)
        {
            int branch = 0;
            FlowStep[] afterSteps = action.CurrStep.AftSteps;

            if(afterSteps != null && afterSteps.Length > 0)
            {
                if(afterSteps.Length == 1)
                {
                    FlowStep[] beforeSteps = afterSteps[0].PreSteps;
                    if(beforeSteps != null && beforeSteps.Length > 0)
                    {
                        if(beforeSteps.Length == 1)
                        {
                            branch = 1;
                        }
                        else
                        {
                            // Example: the successor has predecessors A (this step), B and C. B's
                            // last row gives 5, so branch becomes 2. C has no rows, so branch
                            // becomes 1, and 1 is returned.
                            for(int i=0; i<beforeSteps.Length ; i++)
                            {
                                if(action.CurrStep.Info.StepID != beforeSteps[i].Info.StepID)
                                {
                                    DataTable dt = new DataTable();
                                    // The query text concatenates this record's ProgressID and the
                                    // predecessor's StepID into a fixed statement. The results
                                    // fill dt.
                                    DataSource.Query(w.bf("IABzAGUAbABlAGMAdAAgACoAIABmAHIAbwBtACAAdwBmAF8AcwB1AGIAUAByAG8AZwByAGUAcwBzACAAdwBoAGUAcgBlACAAcAByAG8AZwByAGUAcwBzAGkAZAA9AA==") + 
                                        this.Information.ProgressID + w.bf("IABhAG4AZAAgAHMAdABlAHAAaQBkACAAPQAgAA==") + beforeSteps[i].Info.StepID, null, dt);
                                    int iIsJoint = 0;
                                    if(dt != null && dt.Rows.Count > 0)
                                    {
                                        // The loop does nothing until the last row, so only the
                                        // last row's cell is read and converted with CStrToInt.
                                        for(int k=0; k<dt.Rows.Count; k++)
                                        {
                                            if(k == dt.Rows.Count-1)
                                            {
                                                iIsJoint = PublicFuction.CStrToInt(dt.Rows[k][w.bf("")].ToString());
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No rows for that predecessor is treated the same as the
                                        // value 4, so it gives branch 1.
                                        iIsJoint = 4;
                                    }

                                    // Mapping: 4 gives 1, 5 gives 2, 6 gives 3, and any other
                                    // value gives 0, which disables the follow-up record in the
                                    // three-argument doAction.
                                    switch(iIsJoint)
                                    {
                                        case 4:
                                            branch = 1;
                                            break;
                                        case 5:
                                            branch = 2;
                                            break;
                                        case 6:
                                            branch = 3;
                                            break;
                                        default:
                                            branch = 0;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    branch = 1;
                }
            }

            return branch;
        }
        
        /// <summary>
        /// 根据操作名称进行操作
        /// </summary>
        /// <param name="actionId">操作名称</param>
        /// <param name="information"></param>
        /// <returns></returns>
        public bool doAction(long actionId, EInformation information)
        {	
			// An unstored activity returns false before any record is removed or changed.
			if(IsPersistent)
			{
				int catalog = 0;

                // This loads the ESubProgress records of the same progress, using a filter built
                // from this record's ProgressID and SubProgressID.
                string condition2 = w.bf("") + Information.ProgressID + w.bf("IABhAG4AZAAgAHMAdQBiAHAAcgBvAGcAcgBlAHMAcwBpAGQAIAA8AD4A") + Information.SubProgressID + 
					w.bf("IABhAG4AZAAgAG8AcABlAHIAYQB0AG8AcgBzAHQAYQB0AHUAcwAgAGkAbgAgACgAMQAsADIALAAzACkA");
                ArrayList activities = Runtime.GetFactory().GetObjectSet(typeof(ESubProgress), condition2);
                if (activities != null)
                {
                    foreach (ESubProgress ac in activities)
                    {
                        // Each loaded record is removed unless isOnlyOne holds for it and this
                        // record's SubProgressID is not 1. So when SubProgressID is 1, every
                        // loaded record is removed.
                        if (!(isOnlyOne(ac) && Information.SubProgressID != 1))
                        {
                            Runtime.GetFactory().Remove(ac);
                            catalog = 1;
                        }
                    }
                }

				bool rtv = true;
				string condition = w.bf("ZgBsAG8AdwBJAGQAIAA9ACAA") + Information.FlowID + w.bf("IABhAG4AZAAgAHMAdABlAHAASQBkAD0A") + Information.StepID + 
					w.bf("IABhAG4AZAAgAEEAYwB0AGkAbwBuAEkAZAA9ACAA") + actionId;
                // Several EStepAction rows can match this flow, step and actionId; they come back
                // ordered by a fixed field and are applied one after another.
                ArrayList array = Runtime.GetFactory().GetObjectSet(typeof(EStepAction), condition, w.bf("agB1AG0AcABTAHQAZQBwAA=="));
				if(array == null)
				{
					return false;
				}
				// Processing stops at the first failing action and returns false, while earlier
				// actions stay saved. An empty result set returns true without changing this
				// record.
				foreach(EStepAction info in array)
				{
					Action action = new Action(info);
                    catalog = SearchBranch(action);
					rtv = doAction(action,information,catalog);
					if(!rtv)
					{
                        break;
					}
				}
				return rtv;
			}
			return false;
		}

        /// <summary>
        /// 根据操作名称进行操作
        /// </summary>
        /// <param name="actionId">操作名称</param>
        /// <param name="information"></param>
        /// <returns></returns>
        public bool doAction(long actionId, EInformation information, out Action action)
        {
            // The out parameter starts as an empty Action and then ends as the last action
            // processed. It stays empty for an unstored activity or when the lookup returns null.
            action = new Action();
            if (IsPersistent)
            {
                int catalog = 0;

                string condition2 = w.bf("") + Information.ProgressID + w.bf("IABhAG4AZAAgAHMAdQBiAHAAcgBvAGcAcgBlAHMAcwBpAGQAIAA8AD4A") + Information.SubProgressID +
                    w.bf("IABhAG4AZAAgAG8AcABlAHIAYQB0AG8AcgBzAHQAYQB0AHUAcwAgAGkAbgAgACgAMQAsADIALAAzACkA");
                ArrayList activities = Runtime.GetFactory().GetObjectSet(typeof(ESubProgress), condition2);
                if (activities != null)
                {
                    foreach (ESubProgress ac in activities)
                    {
                        if (!(isOnlyOne(ac) && Information.SubProgressID != 1))
                        {
                            Runtime.GetFactory().Remove(ac);
                            catalog = 1;
                        }
                    }
                }

                bool rtv = true;
                string condition = w.bf("ZgBsAG8AdwBJAGQAIAA9ACAA") + Information.FlowID + w.bf("IABhAG4AZAAgAHMAdABlAHAASQBkAD0A") + Information.StepID +
                    w.bf("IABhAG4AZAAgAEEAYwB0AGkAbwBuAEkAZAA9ACAA") + actionId;
                ArrayList array = Runtime.GetFactory().GetObjectSet(typeof(EStepAction), condition, w.bf("agB1AG0AcABTAHQAZQBwAA=="));
                if (array == null)
                {
                    return false;
                }
                foreach (EStepAction info in array)
                {
                    // Apart from exposing the action, this loop behaves like the two-argument
                    // overload: it stops at the first failure.
                    action = new Action(info);
                    catalog = SearchBranch(action);
                    rtv = doAction(action, information, catalog);
                    if (!rtv)
                    {
                        break;
                    }
                }
                return rtv;
            }
            return false;
        }

        /// <summary>
        /// 撤消操作,重置环节数据
        /// </summary>
        /// <returns></returns>
        public bool undoAction()
        {
            if (Information != null)
            {
                // Repeat is set only on the in-memory record; this record is removed further down
                // rather than saved.
                Information.OperatorStatus = (short)OperatorStatusType.Repeat;
                //取消提交
                Activity[] activitys = PreActivity;
                // Every predecessor record is put back into Wait and saved. The first save
                // exception returns false at once, leaving earlier predecessors already updated
                // and this record still stored.
                for (int i = 0; activitys != null && i < activitys.Length; i++)
                {
                    activitys[i].Info.OperatorStatus = (short)OperatorStatusType.Wait;
                    try
                    {
                        activitys[i].save();
                    }
                    catch
                    {
                        return false;
                    }
                }
                try
                {
                    // An unstored record cannot be removed, so the result is false even though the
                    // predecessors were already reset.
                    if (IsPersistent)
                    {
                        Runtime.GetFactory().Remove(Information);
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Handler data is merged: each incoming value replaces the stored one only when set.
        /// Advice must be non-empty, while a null Advice differs from "" and is copied. The ids
        /// must be greater than 0.
        /// </summary>
        private bool doAction(OperatorStatusType nextStatus, EInformation information)
        {
            Information.OperatorStatus = (short)nextStatus;
            if (information != null)
            {
                Information.Advice = information.Advice != "" ? information.Advice : Information.Advice;
                Information.UserID = information.UserId > 0 ? information.UserId : Information.UserID;
                // DealDate becomes now only when a user id is supplied. WakeCount rises by one on
                // every call that carries a WakeUserID greater than 0.
                Information.DealDate = information.UserId > 0 ? System.DateTime.Now : Information.DealDate;
                Information.MessageID = information.MessageID > 0 ? information.MessageID : Information.MessageID;
                Information.WakeUserID = information.WakeUserID > 0 ? information.WakeUserID.ToString() : Information.WakeUserID;
                Information.WakeCount = information.WakeUserID > 0 ? Information.WakeCount + 1 : Information.WakeCount;
            }
            // A save exception is reported as false; the in-memory field changes are kept either
            // way.
            try
            {
                save();
                return true;
            }
            catch
            {
                return false;
            }
		}
		
		public bool read()
		{
			// The condition holds for a stored record or for one whose UnRead bit is clear. Only
			// an unstored record with the bit already set returns false.
			if(IsPersistent || ((ushort)this.Info.Flag & (ushort)WorkflowConst.ActivityFlagType.UnRead) == 0)
			{
                // The flag is widened to ushort so the bitwise OR keeps the other bits. The result
                // is narrowed back to short and saved, which may insert an unstored record.
                Info.Flag = (short)((ushort)Info.Flag | (ushort)WorkflowConst.ActivityFlagType.UnRead);
				save();
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// OA提交时修改待办箱为已办箱
		/// </summary>
        /// <param name="ProgressID">流程实例Id</param>
		public static void ReaUserMessage(long ProgressID)
		{
            // The statement text is fixed, and the progress id goes in as a single BigInt
            // parameter instead of being concatenated into the SQL.
            string sqlUpdateESubProgress = w.bf("VQBwAGQAYQB0AGUAIABTAHkAcwB0AGUAbQBfAFQAaQBtAGUATQBlAHMAcwBhAGcAZQAgAAoAUwBlAHQAIAAKAEkAcwBXAGEAawBlAD0AMQAsACAACgBJAHMAUgBlAGEAZAA9ADEALABSAGUAYQBkAEQAYQB0AGUAVABpAG0AZQA9AEMAYQBzAGUAIABXAGgAZQBuACAAUgBlAGEAZABEAGEAdABlAFQAaQBtAGUAIABJAHMAIABOAHUAbABsACAAVABoAGUAbgAgAEcARQBUAEQAQQBUAEUAKAApACAARQBsAHMAZQAgAFIAZQBhAGQARABhAHQAZQBUAGkAbQBlACAARQBuAGQALAAKAEkAcwBGAGkAbgBpAHMAaAA9ADEALABGAGkAbgBpAHMAaABUAGkAbQBlAD0AQwBhAHMAZQAgAFcAaABlAG4AIABSAGUAYQBkAEQAYQB0AGUAVABpAG0AZQAgAEkAcwAgAE4AdQBsAGwAIABUAGgAZQBuACAARwBFAFQARABBAFQARQAoACkAIABFAGwAcwBlACAARgBpAG4AaQBzAGgAVABpAG0AZQAgAEUAbgBkACAACgBXAGgAZQByAGUAIAAKAFQAeQBwAGUASQBEAD0AJwBXAEYAJwAgAAoAQQBuAGQAIABXAG8AcgBrAEkARAAgAEkATgAoACAACgBTAGUAbABlAGMAdAAgAEkARAAgAEYAcgBvAG0AIABXAEYAXwBTAHUAYgBQAHIAbwBnAHIAZQBzAHMAIABBACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkACgBXAGgAZQByAGUAIABQAHIAbwBnAHIAZQBzAHMASQBEAD0AQABQAHIAbwBnAHIAZQBzAHMASQBEACAACgApAA==");
            
            ParameterList parameterList = new ParameterList();
            parameterList.addParameter(w.bf("QABQAHIAbwBnAHIAZQBzAHMASQBEAA=="), SqlDbType.BigInt, 0, ProgressID);
            DataSource.Execute(sqlUpdateESubProgress, parameterList);
		}
		/// <summary>
		/// 向后续环节处理人发送待办消息及短信提醒
		/// </summary>
		/// <param name="action"></param>
		public void setMessage(Action action)
		{
			// Marking messages and sending reminders happen only for forward actions. The session
			// entry at the end is cleared on every call.
			if(action.IsGoForward)
			{
				//设置已阅
				ReaUserMessage(this.Info.ProgressID);
				// WakeStatus acts as a string of switches: its first and second characters are
				// each compared with a fixed one-character string. Both comparisons need at least
				// two characters.
				string strTimefalg = CurrStep.Info.WakeStatus;
				// short.Parse throws for non-numeric or out-of-range WakeStatus text, which aborts
				// the call before any message is sent. Null or empty text falls back to a fixed
				// default string.
				int iStatus = short.Parse((strTimefalg != null && !strTimefalg.Equals(""))?strTimefalg:w.bf("MAA="));
				long UserID = Info.UserID;
				if(strTimefalg != null && strTimefalg.Length >= 2 && strTimefalg.Substring(0,1) == w.bf("MQA="))
				{
					FlowStep fsCurrFlowStep = action.AftStep;
					//为指定人员
					StringBuilder nextUsers = new StringBuilder();
					// HttpContext.Current must be non-null here. The recipient list comes from the
					// session entry when present, otherwise from the after step's configured users
					// joined with commas.
					if (System.Web.HttpContext.Current .Session!=null&&System.Web.HttpContext.Current.Session[w.bf("TgBlAHgAdABVAHMAZQByAHMA")]!=null)
					{
						nextUsers.Append(System.Web.HttpContext.Current.Session[w.bf("TgBlAHgAdABVAHMAZQByAHMA")].ToString());
					}
					else
					{
						for (int i = 0; fsCurrFlowStep.Users != null && i < fsCurrFlowStep.Users.Length; i++)
						{
							if (i > 0)
								nextUsers.Append(w.bf("LAA="));
							nextUsers.Append(fsCurrFlowStep.Users[i].Info.UserID);
						}
					}
					// Entries that don't convert to a positive id get no message, but they still
					// reach the reset and save below.
					string[] chrUserIDs = nextUsers.ToString().Split(',');
					BelleRia.Ado.SystemTimeMessage timemessage = new BelleRia.Ado.SystemTimeMessage();
					for (int i = 0; i < chrUserIDs.Length; i++)
					{
						long lUserId = PublicFuction.CNullToInt64(chrUserIDs[i]);
						if (lUserId > 0)
						{
							string strDateTime = System.DateTime.Now.ToString(w.bf("eQB5AHkAeQAtAE0ATQAtAGQAZAAgAEgASAA6AG0AbQA6AHMAcwA="));
							string url = w.bf("agBhAHYAYQBzAGMAcgBpAHAAdAA6AHQAbwBwAC4AUwBlAHIAdgBpAGMAZQBPAHAAZQBuACgASQBQAEEAVABIACsAJwAvAE0AbwBiAGkAbABlAC8AUwBlAHIAdgBpAGMAZQBSAG8AdQB0AGUALgBhAHMAcAB4AD8ASQBEAD0A") + CurrProgress.Info.BusinessID + w.bf("ACcA");
                            // The recipient is the listed id and the sender is this record's
                            // UserID. The same timestamp string fills both time arguments, and the
                            // link embeds the progress's BusinessID.
                            timemessage.add(lUserId.ToString(), UserID.ToString(), w.bf("") + CurrProgress.Info.Title + w.bf(""), url, w.bf("VwBGAA=="), Info.ID.ToString(), strDateTime, strDateTime, w.bf("5V1cT0FtC3otTvttoFKEduVdXE/QY5KRAf8="));
						}
						// MessageID is reset and the record saved once per list entry, so a list
						// of three ids causes three saves.
						Info.MessageID = 0;
						save();
					}
				}
				// The second switch character controls the mobile text messages.
				if(strTimefalg != null && strTimefalg.Length >= 2 && strTimefalg.Substring(1,1) == w.bf("MQA="))
				{
					FlowStep fsCurrFlowStep = action.AftStep;
					StepUser[] chrUserIDs = fsCurrFlowStep.Users;
					if (System.Web.HttpContext.Current .Session!=null&&System.Web.HttpContext.Current.Session[w.bf("TgBlAHgAdABVAHMAZQByAHMA")]!=null)
					{
						string strChecks=System.Web.HttpContext.Current.Session[w.bf("TgBlAHgAdABVAHMAZQByAHMA")].ToString();
						string[] strChrUserIDs=strChecks.Split(',');
						for (int i = 0; i < strChrUserIDs.Length; i++)
						{
							// The user id goes through CNullToInt64 before being concatenated, so
							// only a number enters the query text. The first row's phone column is
							// used.
							string condition = w.bf("cwBlAGwAZQBjAHQAIABNAG8AYgBpAGwAZQBQAGgAbwBuAGUAIABmAHIAbwBtACAAcwB5AHMAdABlAG0AXwB1AHMAZQByAHMAIAB3AGgAZQByAGUAIABVAHMAZQByAFMAdABhAHQAdQBzAD0AMQAgAEEAbgBkACAAdQBzAGUAcgBpAGQAPQA=") + PublicFuction.CNullToInt64(strChrUserIDs[i]);
							DataTable dt = new DataTable();
							DataSource.Query(condition, null, dt);
							if(dt!=null && dt.Rows!=null && dt.Rows.Count>0)
							{
								string mobile = dt.Rows[0][w.bf("TQBvAGIAaQBsAGUAUABoAG8AbgBlAA==")].ToString();
								// The sender name is read from a session entry; ToString throws if
								// that entry is missing.
								string userName = System.Web.HttpContext.Current.Session[w.bf("VQBzAGUAcgBOAGEAbQBlAA==")].ToString();				
									BelleRia.Ado.SystemSendMobile sendMobile=new BelleRia.Ado.SystemSendMobile();
									sendMobile.SysSend(mobile, w.bf("i072TiIA") + CurrProgress.Info.Title + w.bf("IgAAl4GJqGAEWQZ0CgAtAC0ALQAtAA==") + userName);//给手机发送短信息
							}
						}
					}
					else
					{
						// Without the session entry, texts go to the after step's configured
						// users.
						for (int i=0;chrUserIDs != null && i<chrUserIDs.Length;i++)
						{
							string condition = w.bf("cwBlAGwAZQBjAHQAIABNAG8AYgBpAGwAZQBQAGgAbwBuAGUAIABmAHIAbwBtACAAcwB5AHMAdABlAG0AXwB1AHMAZQByAHMAIAB3AGgAZQByAGUAIABVAHMAZQByAFMAdABhAHQAdQBzAD0AMQAgAEEAbgBkACAAdQBzAGUAcgBpAGQAPQA=") + chrUserIDs[i].Info.UserID;
							DataTable dt = new DataTable();
							DataSource.Query(condition, null, dt);
							if(dt!=null && dt.Rows!=null && dt.Rows.Count>0)
							{
								string mobile = dt.Rows[0][w.bf("TQBvAGIAaQBsAGUAUABoAG8AbgBlAA==")].ToString();
								string userName = System.Web.HttpContext.Current.Session[w.bf("VQBzAGUAcgBOAGEAbQBlAA==")].ToString();
									BelleRia.Ado.SystemSendMobile sendMobile=new BelleRia.Ado.SystemSendMobile();
									sendMobile.SysSend(mobile, w.bf("i072TiIA") + CurrProgress.Info.Title + w.bf("IgAAl4GJqGAEWQZ0CgAtAC0ALQAtAA==") + userName);//给手机发送短信息
							}
						}
					}
					
				}
				
			}
			if(System.Web.HttpContext.Current .Session != null)
			{
				// Clearing the entry keeps the next call from reusing this call's recipient list.
				System.Web.HttpContext.Current.Session[w.bf("TgBlAHgAdABVAHMAZQByAHMA")] = null;
			}
		}

        /// <summary>
        /// This overload does not check IsGoForward and always marks messages. It takes recipients
        /// only from nextuser, which must be non-null, and sends as SystemUsers.UserID. It does not
        /// clear the session entry.
        /// </summary>
        public void setMessage(string nextuser)
        {
            //设置已阅
            ReaUserMessage(Info.ProgressID);
          
            
                string strTimefalg = CurrStep.Info.WakeStatus;
                int iStatus = short.Parse((strTimefalg != null && !strTimefalg.Equals("")) ? strTimefalg : w.bf("MAA="));
                if (strTimefalg != null && strTimefalg.Length >= 2 && strTimefalg.Substring(0, 1) == w.bf("MQA="))
                {
				    string[] chrUserIDs = nextuser.Split(',');
				    BelleRia.Ado.SystemTimeMessage timemessage = new BelleRia.Ado.SystemTimeMessage();
				    for (int i = 0; i < chrUserIDs.Length; i++)
				    {
					    long lUserId = PublicFuction.CNullToInt64(chrUserIDs[i]);
					    if (lUserId > 0)
					    {
						    string strDateTime = System.DateTime.Now.ToString(w.bf("eQB5AHkAeQAtAE0ATQAtAGQAZAAgAEgASAA6AG0AbQA6AHMAcwA="));
						    string url = w.bf("agBhAHYAYQBzAGMAcgBpAHAAdAA6AHQAbwBwAC4AUwBlAHIAdgBpAGMAZQBPAHAAZQBuACgASQBQAEEAVABIACsAJwAvAE0AbwBiAGkAbABlAC8AUwBlAHIAdgBpAGMAZQBSAG8AdQB0AGUALgBhAHMAcAB4AD8ASQBEAD0A") + CurrProgress.Info.BusinessID + w.bf("ACcA");
                            timemessage.add(lUserId.ToString(), BelleRia.Ado.SystemUsers.UserID.ToString(), w.bf("") + CurrProgress.Info.Title + w.bf(""), url, w.bf("VwBGAA=="), Info.ID.ToString(), strDateTime, strDateTime, w.bf("5V1cT0FtC3otTvttoFKEduVdXE/QY5KRAf8="));
					    }
					    Info.MessageID = 0;
					    save();
				    }
                }
                if (strTimefalg != null && strTimefalg.Length >= 2 && strTimefalg.Substring(1, 1) == w.bf("MQA="))
                {
				    string[] strChrUserIDs=nextuser.Split(',');
				    for (int i = 0; i < strChrUserIDs.Length; i++)
				    {
					    string condition = w.bf("cwBlAGwAZQBjAHQAIABNAG8AYgBpAGwAZQBQAGgAbwBuAGUAIABmAHIAbwBtACAAcwB5AHMAdABlAG0AXwB1AHMAZQByAHMAIAB3AGgAZQByAGUAIABVAHMAZQByAFMAdABhAHQAdQBzAD0AMQAgAEEAbgBkACAAdQBzAGUAcgBpAGQAPQA=") + PublicFuction.CNullToInt64(strChrUserIDs[i]);
					    DataTable dt = new DataTable();
					    DataSource.Query(condition, null, dt);
					    if(dt!=null && dt.Rows!=null && dt.Rows.Count>0)
					    {
						    string mobile = dt.Rows[0][w.bf("TQBvAGIAaQBsAGUAUABoAG8AbgBlAA==")].ToString();
						    string userName = System.Web.HttpContext.Current.Session[w.bf("VQBzAGUAcgBOAGEAbQBlAA==")].ToString();				
						    BelleRia.Ado.SystemSendMobile sendMobile=new BelleRia.Ado.SystemSendMobile();
						    sendMobile.SysSend(mobile, w.bf("i072TiIA") + CurrProgress.Info.Title + w.bf("IgAAl4GJqGAEWQZ0CgAtAC0ALQAtAA==") + userName);//给手机发送短信息
					    }
				    }
                }
         
        }
		/// <summary>
        /// 取得当前流程实例中最大的运行环节编号
		/// </summary>
		/// <returns></returns>
		private long MaxSubProgressID()
		{
			// The filter embeds Info.ProgressID twice.
			string condition = w.bf("cAByAG8AZwByAGUAcwBzAEkAZAA9AA==") + Info.ProgressID + 
				w.bf("IABhAG4AZAAgAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAIABpAG4AIAAoAHMAZQBsAGUAYwB0ACAAaQBzAG4AdQBsAGwAKABtAGEAeAAoAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAKQAsADAAKQAgAGEAcwAgAHMAdQBiAFAAcgBvAGcAcgBlAHMAcwBJAGQAIABmAHIAbwBtACAAdwBmAF8AcwB1AGIAcAByAG8AZwByAGUAcwBzACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIAB3AGgAZQByAGUAIABwAHIAbwBnAHIAZQBzAHMAaQBkAD0A") + 
				Info.ProgressID + w.bf("KQA=");
            ESubProgress objESubProgress = Runtime.GetFactory().GetObject(typeof(ESubProgress), condition) as ESubProgress;
			// The matched record's SubProgressID is returned, or 0 when nothing matches, so the
			// first insert in a progress receives 1.
			if (objESubProgress!=null)
			{
				return objESubProgress.SubProgressID;
			}
			return 0;			
		}
		
		/// <summary>
		/// 保存环节运行数据
		/// </summary>
		public void save()
		{
			// An unset DealDate is replaced with a fixed date parsed by CStrToDate before any
			// write.
			if(Information.DealDate == System.DateTime.MinValue)
			{
				Information.DealDate = PublicFuction.CStrToDate(w.bf("MQA5ADAAMAAtADEALQAxAA=="));
			}
			if(IsPersistent)
			{
                Runtime.GetFactory().Update(Information);
			}
			else
			{
				// The insert path numbers the record as the current progress maximum plus one. For
				// example, existing 1 and 2 give 3.
				Information.SubProgressID=MaxSubProgressID()+1;
                Runtime.GetFactory().Insert(Information);
			}
		}
		#endregion
		
		#region 方法重写

		/// <summary>
		/// Two stored activities are equal when their IDs match. In every other case equality is
		/// the object's reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is Activity)
			{
				Activity activity = obj as Activity;
				if(activity.IsPersistent && this.IsPersistent)
				{
					return base.Equals(obj) || Info.ID == activity.Info.ID ;
				}
				else
				{
					return base.Equals(obj) ;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			// The hash stays the object's reference-based default.
			return base.GetHashCode();
		}
		#endregion
	}
}
