/*
 * Event data that fetches its own statistics at construction from the shared EnumerationStatistics
 * instance, for one user and backup set.
 */
using System;
using System.Collections.Generic;
using IDComponent.MFTEnumeration;

namespace UserControls
{
    public class UpdateStatsToMainUIEventArgs : EventArgs
    {
        public List<Statistics> stats;
        private bool isEnumCompleted;

        public bool IsEnumCompleted
        {
            get
            {
                return isEnumCompleted;
            }
        }

        public UpdateStatsToMainUIEventArgs(string username, string backupSetName)
        {
            EnumerationStatistics stat_instance = EnumerationStatistics.Instance;
            // GetStatistics fills isEnumCompleted through the ref argument, which is the only way
            // IsEnumCompleted gets a value.
            stats = stat_instance.GetStatistics(username, backupSetName, ref isEnumCompleted);
        }
    }
}
