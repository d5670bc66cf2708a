/*
 * Splits a document total across customer credit, a gift card balance and a loyalty card, which is
 * applied either as a money amount or in percent steps, then works out what is still to pay and
 * the change due. Init turns the card balances into money and stores the options. The Refresh
 * methods derive each used amount from Total and the balances, and SetPaymentMethods turns those
 * amounts into payment lines. RefreshTotalToPay reads TotalLoyaltyCardUsed and SetPaymentMethods
 * reads both used amounts, so each belongs after the matching Refresh call;
 * AddTotalLoyaltyCardPercent reads the TotalToPay left by the last RefreshTotalToPay.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvneZo.ViewDialogModels
{
    public class PaymentTypesWorkflow
    {
        LoyaltyOptions customerCardOptions;
        LoyaltyCustomer customerCard;
        IEnumerable<PaymentMechanism> allPaymentMechanisms;

        /// <summary>
        /// A null options argument is replaced by default options. Points become money as
        /// TotalPoints / DiscountValue, rounded to RoundPointDecimals with banker's rounding, so
        /// 250 points at a DiscountValue of 10 gives 25. With no card, or a DiscountValue of zero
        /// or less, TotalLoyaltyCard keeps its prior value and no division happens. Total is set
        /// last, and nothing is refreshed here.
        /// </summary>
        public void Init(decimal documentTotal, LoyaltyOptions? customerCardOptions = null, LoyaltyCustomer? customerCard = null, GiftCard? customerGiftCard = null, IEnumerable<PaymentMechanism>? allPaymentMechanisms = null)
        {
            if (customerCardOptions == null) customerCardOptions = new LoyaltyOptions();
            if (customerCard != null && customerCardOptions.DiscountValue > 0)
                TotalLoyaltyCard = Math.Round(customerCard.TotalPoints / customerCardOptions.DiscountValue, customerCardOptions.RoundPointDecimals);
            if (customerGiftCard != null)
                TotalGiftCard = customerGiftCard.Total - customerGiftCard.TotalUsed;

            this.customerCardOptions = customerCardOptions;
            this.customerCard = customerCard;
            this.allPaymentMechanisms = allPaymentMechanisms;

            this.Total = documentTotal;
        }

        public int? PaymentMechanismLoyaltyCardId { get; set; }
        public int? PaymentMechanismGiftCardId { get; set; }

        public DateTime? PaymentLoyaltyDate { get; set; }
        public DateTime? PaymentGiftCardDate { get; set; }
        public decimal? PaymentLoyaltyCard { get; set; }
        public decimal? PaymentGiftCard { get; set; }
        public PaymentMechanism? PaymentMechanismLoyaltyCard { get; set; }
        public PaymentMechanism? PaymentMechanismGiftCard { get; set; }

        public decimal CustomerChange { get; set; }
        public decimal CustomerTotalPaid { get; set; }

        public decimal Total { get; set; }

        public decimal TotalCredit { get; set; }
        public decimal TotalCreditUsed { get; private set; }
        public decimal TotalGiftCard { get; set; }
        public decimal TotalGiftCardUsed { get; private set; }
        public decimal TotalLoyaltyCard { get; set; }
        public decimal TotalLoyaltyCardUsed { get; set; }
        /// <summary>
        /// Percent discount moved in DiscountPercent steps by the Add and Remove methods;
        /// RefreshTotalLoyaltyCard resets it to zero.
        /// </summary>
        public decimal TotalLoyaltyCardDiscountUsed { get; set; }
        public decimal TotalToPay { get; private set; }
        public decimal PointsToDiscount { get; set; }

        public void RefreshTotalToPay()
        {
            // Credit and gift card balances are subtracted whole, the loyalty card only by the part
            // used, and the result is floored at zero, e.g. Total 50, credit 20, gift 40 gives 0.
            TotalToPay = Math.Max(Total - TotalCredit - TotalGiftCard - TotalLoyaltyCardUsed, 0);
            // Change is whatever was paid above TotalToPay and is never negative, so paying 30
            // against 50 gives 0.
            CustomerChange = Math.Max(CustomerTotalPaid - TotalToPay, 0);
        }

        public void SetCustomerPayment(decimal value) => CustomerTotalPaid = value;

        public void RefreshTotalCredit()
        {
            // This equals the smaller of credit and Total: credit 80 on a Total of 50 gives 80 -
            // 30 = 50, and credit 20 gives 20 - 0 = 20.
            TotalCreditUsed = TotalCredit - Math.Max(TotalCredit - Total, 0);
        }

        public void RefreshTotalGiftCard()
        {
            // Covers what credit leaves, capped by the balance: Total 50, credit 20 and gift 40
            // give min(40, 30) = 30. With a zero balance, TotalGiftCardUsed keeps its previous
            // value.
            if (TotalGiftCard > 0)
                TotalGiftCardUsed = Math.Min(TotalGiftCard, Math.Max(Total - TotalCredit, 0));
        }

        public void RefreshTotalLoyaltyCard()
        {
            if (TotalLoyaltyCard > 0)
            {
                TotalLoyaltyCardDiscountUsed = 0;
                // Choosing the amount mode drops any percent chosen before. The amount covers what
                // credit and the whole gift balance leave: Total 50, credit 10, gift 15 and
                // loyalty 40 give min(40, 25) = 25, which at a DiscountValue of 10 is 250 points,
                // rounded away from zero.
                TotalLoyaltyCardUsed = Math.Min(TotalLoyaltyCard, Math.Max(Total - TotalCredit - TotalGiftCard, 0));
                PointsToDiscount = Math.Round(TotalLoyaltyCardUsed * customerCardOptions.DiscountValue, customerCardOptions.RoundPointDecimals, MidpointRounding.AwayFromZero);
            }
        }

        public void AddTotalLoyaltyCardPercent()
        {
            if (TotalToPay > 0)
            {
                if (customerCardOptions.DiscountPercent > 0)
                {
                    // A step is taken only while something is still to pay and the new percentage
                    // stays within MaxDiscount.
                    if ((TotalLoyaltyCardDiscountUsed + customerCardOptions.DiscountPercent) <= customerCardOptions.MaxDiscount)
                    {
                        // The amount mode is cleared before the points check, so it stays cleared
                        // even when the step is then refused.
                        TotalLoyaltyCardUsed = 0;
                        var totalDiscountUsed = TotalLoyaltyCardDiscountUsed + customerCardOptions.DiscountPercent;
                        // Points grow by DiscountInMultiplesOf per step: with a step of 5 and 100
                        // points per step, going from 5 to 10 percent needs 10 / 5 * 100 = 200
                        // points. The step stands only if the card holds that many.
                        var totalPointsToDiscount = totalDiscountUsed / customerCardOptions.DiscountPercent * customerCardOptions.DiscountInMultiplesOf;
                        if (totalPointsToDiscount <= customerCard.TotalPoints)
                        {
                            TotalLoyaltyCardDiscountUsed = totalDiscountUsed;
                            PointsToDiscount = totalPointsToDiscount;
                        }
                    }
                }
            }
        }

        public void RemoveTotalLoyaltyCardPercent()
        {
            if (customerCardOptions.DiscountPercent > 0)
            {
                // Steps down by one DiscountPercent without going below zero, so 10 percent
                // becomes 5 and leaves 100 points. Unlike adding, it does not check TotalToPay.
                if ((TotalLoyaltyCardDiscountUsed - customerCardOptions.DiscountPercent) >= 0)
                {
                    TotalLoyaltyCardDiscountUsed -= customerCardOptions.DiscountPercent;
                    PointsToDiscount = TotalLoyaltyCardDiscountUsed / customerCardOptions.DiscountPercent * customerCardOptions.DiscountInMultiplesOf;
                }
            }
        }

        public void SetPaymentMethods()
        {
            // With no mechanisms, both payment lines are cleared outright.
            if (allPaymentMechanisms == null || !allPaymentMechanisms.Any())
            {
                PaymentMechanismGiftCard = null;
                PaymentMechanismGiftCardId = null;
                PaymentGiftCard = null;
                PaymentGiftCardDate = null;
                PaymentMechanismLoyaltyCard = null;
                PaymentMechanismLoyaltyCardId = null;
                PaymentLoyaltyCard = null;
                PaymentLoyaltyDate = null;
                return;
            }

            // Mechanisms are matched by code, ignoring case, and the first match wins. When a code
            // has no match, that line keeps whatever an earlier call set.
            var result = allPaymentMechanisms.FirstOrDefault(c => string.Equals(c.Code, "CO", StringComparison.OrdinalIgnoreCase));
            if (result != null)
            {
                if (TotalGiftCardUsed > 0)
                {
                    PaymentGiftCard = TotalGiftCardUsed;
                    PaymentMechanismGiftCard = result;
                    PaymentMechanismGiftCardId = result.Id;
                    PaymentGiftCardDate = DateTime.Now;
                }
                else
                {
                    PaymentMechanismGiftCard = null;
                    PaymentMechanismGiftCardId = null;
                    PaymentGiftCard = null;
                    PaymentGiftCardDate = null;
                }
            }

            result = allPaymentMechanisms.FirstOrDefault(c => string.Equals(c.Code, "DE", StringComparison.OrdinalIgnoreCase));
            if (result != null)
            {
                if (TotalLoyaltyCardUsed > 0)
                {
                    // The loyalty line carries only the money amount. A percent discount leaves
                    // TotalLoyaltyCardUsed at zero, so in that case the line is cleared.
                    PaymentLoyaltyCard = TotalLoyaltyCardUsed;
                    PaymentMechanismLoyaltyCard = result;
                    PaymentMechanismLoyaltyCardId = result.Id;
                    PaymentLoyaltyDate = DateTime.Now;
                }
                else
                {
                    PaymentMechanismLoyaltyCard = null;
                    PaymentMechanismLoyaltyCardId = null;
                    PaymentLoyaltyCard = null;
                    PaymentLoyaltyDate = null;
                }
            }
        }
    }
}
