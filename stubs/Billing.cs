// Stand-in for the store billing plug-in (VoxelBusters NativePlugins): no store is reached, every purchase ends unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS, FAILED }

    public class BillingProduct
    {
        public string Name;
        public string ProductIdentifier;
        public string LocalizedPrice;
    }

    public class BillingTransaction
    {
        public string ProductIdentifier;
        public eBillingTransactionState TransactionState;
        public eBillingTransactionVerificationState VerificationState;
        public DateTime TransactionDateUTC = DateTime.UtcNow;
        public DateTime TransactionDateLocal = DateTime.Now;
        public string TransactionIdentifier = Guid.NewGuid().ToString();
        public string Error;
    }

    // Answers on the next frame, as a store answers later: a purchase fails, and only products a test marked paid count as bought or restored.
    public class Billing
    {
        public delegate void ProductsRequestCompletion(BillingProduct[] products, string error);
        public delegate void TransactionCompletion(BillingTransaction[] transactions, string error);
        public static event ProductsRequestCompletion DidFinishProductsRequestEvent;
        public static event TransactionCompletion DidReceiveTransactionInfoEvent;
        private static readonly HashSet<string> paid = new HashSet<string>();

        // For a test's own call only: marks a product as paid, or not.
        public static void SetPaid(string productId, bool isPaid)
        {
            if (isPaid) { paid.Add(productId); } else { paid.Remove(productId); }
        }

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            // Hands back the products it was given unchanged, whereas the plugin looks up their
            // details from the store.
            Host.Later(() => DidFinishProductsRequestEvent?.Invoke(products, null));
        }

        public void BuyProduct(BillingProduct product)
        {
            bool isPaid = IsProductPurchased(product.ProductIdentifier);
            Host.Print("[store] buy " + product.ProductIdentifier + ": " + (isPaid ? "paid" : "not paid"));
            Answer(new[] { Transaction(product.ProductIdentifier, isPaid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED) });
        }

        public void RestoreCompletedTransactions()
        {
            Host.Print("[store] restore");
            Answer(paid.Select(id => Transaction(id, eBillingTransactionState.RESTORED)).ToArray());
        }

        public bool IsProductPurchased(string productId) { return paid.Contains(productId); }

        private static BillingTransaction Transaction(string id, eBillingTransactionState state)
        {
            bool failed = state == eBillingTransactionState.FAILED;
            return new BillingTransaction
            {
                ProductIdentifier = id,
                TransactionState = state,
                VerificationState = failed ? eBillingTransactionVerificationState.FAILED : eBillingTransactionVerificationState.SUCCESS,
                Error = failed ? "not paid" : null
            };
        }

        private static void Answer(BillingTransaction[] transactions)
        {
            Host.Later(() => DidReceiveTransactionInfoEvent?.Invoke(transactions, transactions.Any(t => t.Error != null) ? "not paid" : null));
        }
    }

    public static class NPBinding
    {
        public static readonly Billing Billing = new Billing();
    }

    public class BillingSettings
    {
        /// <summary>
        /// This list of products is fixed here, whereas the plugin reads the products set in its
        /// editor settings.
        /// </summary>
        public BillingProduct[] Products =
        {
            new BillingProduct { Name = "No ads", ProductIdentifier = "rotator_noads", LocalizedPrice = "$1.99" },
            new BillingProduct { Name = "New ball", ProductIdentifier = "rotator_character", LocalizedPrice = "$0.99" }
        };
    }

    public static class NPSettings
    {
        public static readonly BillingSettings Billing = new BillingSettings();
    }
}
