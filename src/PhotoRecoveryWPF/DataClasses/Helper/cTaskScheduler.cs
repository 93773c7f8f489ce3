using System;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using Microsoft.Win32.TaskScheduler;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public class cTaskScheduler
    {
        public class TriggerSettingsWeekly
        {
            private bool[] dayWeek;

            public bool[] DaysOfWeek
            {
                get { return dayWeek; }
                set { dayWeek = value; }
            }
            public TriggerSettingsWeekly()
            {
                dayWeek = new bool[7];
            }
        }

        public class TriggerSettingsOneTimeOnly
        {
            private DateTime mDate;
            private bool mActive;

            public DateTime Date
            {
                get { return mDate; }
                set { mDate = value; }
            }
            public bool Active
            {
                get { return mActive; }
                set { mActive = value; }
            }
        }

        public class TriggerSettingsDaily
        {
            private ushort mInterval;

            public ushort Interval
            {
                get { return mInterval; }
                set
                {
                    mInterval = value;
                    if (mInterval < 0)
                        mInterval = 0;
                }
            }
        }

        public class TriggerSettings
        {
            private bool b_triggerOnce;
            private bool b_triggerDaily;
            private bool b_triggerMonthly;
            private bool b_triggerAviableButNotset;
            private bool b_triggerWeekly;

            private TriggerSettingsOneTimeOnly mTriggerOneTimeOnly;
            private TriggerSettingsDaily mTriggerDaily;
            private TriggerSettingsWeekly mTriggerWeekly;

            private int iNoOfWeeks;
            public bool b_Once
            {
                get { return b_triggerOnce; }
                set { b_triggerOnce = value; }
            }
            public bool b_Daily
            {
                get { return b_triggerDaily; }
                set { b_triggerDaily = value; }
            }

            public bool b_Weekly
            {
                get { return b_triggerWeekly; }
                set { b_triggerWeekly = value; }
            }
            public bool b_Monthly
            {
                get { return b_triggerMonthly; }
                set { b_triggerMonthly = value; }
            }
            public bool b_NoTask
            {
                get { return b_triggerAviableButNotset; }
                set { b_triggerAviableButNotset = value; }
            }
            public int iWeekCount
            {
                get
                {
                    return iNoOfWeeks;
                }
                set
                {
                    iNoOfWeeks = value;
                }
            }
            public TriggerSettingsOneTimeOnly OneTimeOnly
            {
                get { return mTriggerOneTimeOnly; }
                set { mTriggerOneTimeOnly = value; }
            }
            public TriggerSettingsDaily Daily
            {
                get { return mTriggerDaily; }
                set { mTriggerDaily = value; }
            }
            public TriggerSettingsWeekly Weekly
            {
                get { return mTriggerWeekly; }
                set { mTriggerWeekly = value; }
            }
            public TriggerSettings()
            {
                mTriggerOneTimeOnly = new TriggerSettingsOneTimeOnly();
                mTriggerDaily = new TriggerSettingsDaily();
                mTriggerWeekly = new TriggerSettingsWeekly();
                iNoOfWeeks = 0;
            }
        }

        public static System.DateTime timePicker;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static ServiceControllerStatus GetSchedulerServiceStatus()
        {
            ServiceControllerStatus eStatus = ServiceControllerStatus.Stopped;
            try
            {
                ServiceController oSchedController = new ServiceController("Task Scheduler");
                eStatus = oSchedController.Status;
            }
            catch (Exception)
            {
            }
            return eStatus;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool DeleteSchedule(string strTaskName)
        {
            bool bDel = true;
            try
            {
                using (TaskService ts = new TaskService())
                {
                    if (ts.GetTask(strTaskName) != null)
                    {
                        ts.RootFolder.DeleteTask(strTaskName);
                    }
                }
            }
            catch (Exception ex)
            {
                bDel = false;
                cUtils.WriteToFile(string.Format("cTaskScheduler().DeleteSchedule : Exception : {0} ", ex.Message));
            }
            return bDel;
        }
                   
        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool CreateSchedule(ref TriggerSettings oTriggerSettings, ref TaskDefinition oTaskDefinition)
        {
            bool bSuccess = true;
            try
            {
                oTaskDefinition.Settings.MultipleInstances = TaskInstancesPolicy.Parallel;
                if (oTriggerSettings.b_Daily)
                {
                    using (DailyTrigger oDailyTrigger = new DailyTrigger())
                    {
                        try
                        {
                            oDailyTrigger.StartBoundary = timePicker;
                            oTaskDefinition.Triggers.Add(oDailyTrigger);
                            
                        }
                        catch (Exception ex)
                        {
                            bSuccess = false;
                            cUtils.WriteToFile(string.Format("cTaskScheduler().CreateDailyTrigger : Exception : {0} ", ex.Message));
                        }
                    }
                }
                else if (oTriggerSettings.b_Once)
                {
                    using (TimeTrigger oOneTimeTrigger = new TimeTrigger())
                    {
                        oOneTimeTrigger.Enabled = oTriggerSettings.OneTimeOnly.Active;
                        oOneTimeTrigger.StartBoundary = oTriggerSettings.OneTimeOnly.Date;
                        oTaskDefinition.Triggers.Add(oOneTimeTrigger);
                    }
                }
                else if (oTriggerSettings.b_Weekly)
                {
                    using (WeeklyTrigger oWeekTrigger = new WeeklyTrigger())
                    {
                        oWeekTrigger.StartBoundary = timePicker;
                        oWeekTrigger.DaysOfWeek = (DaysOfTheWeek)oTriggerSettings.iWeekCount;
                        oTaskDefinition.Triggers.Add(oWeekTrigger);
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("cTaskScheduler().CreateSchedule : Exception : {0} ", ex.Message));
                bSuccess = false;
            }
            return bSuccess;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool ApplySchedule(int iPostponeMins, string Params)
        {
            try
            {
                cTaskScheduler oCTaskScheduler = new cTaskScheduler();
                TriggerSettings oTriggerSettings = new TriggerSettings();

                var t = System.DateTime.Now.AddMinutes(iPostponeMins);
                var date = t.ToShortDateString();
                var time = t.ToShortTimeString();

                oTriggerSettings.b_Once = true;
                TriggerSettingsOneTimeOnly oTriggerOnce = new TriggerSettingsOneTimeOnly();
                oTriggerOnce.Active = true;
                oTriggerOnce.Date = Convert.ToDateTime(date + " " + time);
                oTriggerSettings.OneTimeOnly.Date = oTriggerOnce.Date;
                oTriggerSettings.OneTimeOnly.Active = oTriggerOnce.Active;
                timePicker = oTriggerOnce.Date;

                TaskService ts = new TaskService();
                TaskDefinition td = ts.NewTask();
                td.Principal.LogonType = TaskLogonType.InteractiveToken;
                if (System.Environment.OSVersion.Version.Major > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                }

                td.RegistrationInfo.Description="Data Recovery Reminder";
                td.Actions.Add(new ExecAction(System.Windows.Forms.Application.ExecutablePath, Params, null));

                oCTaskScheduler.CreateSchedule(ref oTriggerSettings, ref td);

                ts.RootFolder.RegisterTaskDefinition(cGlobal.GetProductNameFromDesc() + @"\Reminder", td);                
                return true;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0}.CreateTaskScheduler : Exception : {1} In Postpone = {2}", this, ex.Message, iPostponeMins));
                return false;
            }
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool IsSchedulerService()
        {
            if (GetSchedulerServiceStatus() == ServiceControllerStatus.Running)
                return true;
            return false;
        }
    }
}
