/*
 * A value type pairing a name and timestamp with a flag, defaulting the flag to false.
 */
using System;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        public struct UserStamp
        {
            public string name;
            public DateTime time;
            public bool isinternal;

            public UserStamp(string name, DateTime time, object isinternal = null)
            {
                this.name = name;
                this.time = time;
                // A null argument yields false; any non-null value must be a boxed bool, otherwise
                // the cast throws InvalidCastException.
                this.isinternal = isinternal != null && (bool)isinternal;
            }
        }
    }
}
