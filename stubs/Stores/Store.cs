// Stand-in for the app store's billing service (namespace Stores): it answers every purchase
// unpaid. Only a test's own call may set purchases paid.
using System;

namespace Stores
{
    public static class Store
    {
        static bool paid;

        /// <summary>Asks to buy the product; the answer comes back with the product id.</summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            onResult(productId, paid);
        }

        /// <summary>For tests only: whether the following purchases are answered paid.</summary>
        public static void SetPaidForTest(bool value) { paid = value; }
    }
}
