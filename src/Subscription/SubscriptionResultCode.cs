using System.Collections.Generic;

namespace Subscription
{
    /// <summary>
    /// The result codes of the account and subscription calls, each with its text for the player.
    /// </summary>
    public class SubscriptionResultCode
    {
        public class Entry
        {
            public string message;
        }

        private static SubscriptionResultCode instance;

        public static SubscriptionResultCode Instance
        {
            get
            {
                if (instance == null)
                    instance = new SubscriptionResultCode();
                return instance;
            }
        }

        private Dictionary<string, Entry> table = new Dictionary<string, Entry>
        {
            { "WWW_ERROR", new Entry { message = "Network error. Please check your connection and try again." } }
        };

        /// <summary>
        /// Null for a code that is not in the table.
        /// </summary>
        public Entry GetByCode(string code)
        {
            Entry entry;
            table.TryGetValue(code, out entry);
            return entry;
        }
    }
}
