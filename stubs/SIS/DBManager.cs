// Small replacement for the shop's local store of virtual currency (SIS): funds per currency, kept in memory.
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
    public class DBManager
    {
        static readonly Dictionary<string, int> funds = new Dictionary<string, int>();
        static DBManager() { Engine.Resetting += funds.Clear; }

        public static void SetFunds(string currency, int amount) { funds[currency] = amount; }

        public static int GetFunds(string currency)
        {
            int amount;
            funds.TryGetValue(currency, out amount);
            return amount;
        }
    }
}
