/*
 * Lets hash-based collections keep one schedule for each user and backup set, matching both names
 * without regard to case.
 */
namespace IDComponent.Scheduler
{
    using System;
    using System.Collections.Generic;
    using IDComponent.Utility;

    /// <summary>Two schedules are the same when user and backup set match, ignoring case.</summary>
    public class SchDataCompare : IEqualityComparer<GlobalType.Scheduledval>
    {
        public bool Equals(GlobalType.Scheduledval x, GlobalType.Scheduledval y)
        {
            return string.Equals(x.username, y.username, StringComparison.OrdinalIgnoreCase)
                && string.Equals(x.BackupsetName, y.BackupsetName, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(GlobalType.Scheduledval obj)
        {
            // Lowercasing makes case variants hash alike, and "|" keeps user "ab" with set "c"
            // apart from "a" with "bc". A null name hashes as empty, so null and "" collide even
            // though Equals treats them as different.
            return ((obj.username ?? string.Empty).ToLowerInvariant() + "|" + (obj.BackupsetName ?? string.Empty).ToLowerInvariant()).GetHashCode();
        }
    }
}
