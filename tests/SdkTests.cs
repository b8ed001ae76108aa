/*
 * Tests for the payment SDK's asynchronous pay, consume and inventory calls, running against a
 * stub whose static paymentsAccepted flag decides whether a payment goes through. Listener
 * callbacks arrive only when a frame runs, so each test calls Engine.Frame before checking
 * results. Sdk resets the engine with payments refused, and Buy accepts payments only around its
 * own Pay call.
 */
using System.Collections.Generic;
using com.brirevio.sdk;
using UnityEngine;
using Xunit;

public class SdkTests
{
    static BrirevioSDK Sdk()
    {
        Engine.Reset();
        com.brirevio.stubs.BrirevioSDK.paymentsAccepted = false;
        return BrirevioSDK.GetInstance();
    }

    static PayResult Buy(BrirevioSDK sdk, string userId)
    {
        PayResult paid = null;
        com.brirevio.stubs.BrirevioSDK.paymentsAccepted = true;
        sdk.Pay("100golds", userId, new IPayListener(result => paid = result, message => { }));
        // The flag is cleared before the frame, yet the purchase still succeeds, so the stub reads
        // it when Pay is called.
        com.brirevio.stubs.BrirevioSDK.paymentsAccepted = false;
        Engine.Frame(Program.frameTime);
        return paid;
    }

    [Fact]
    public void PayIsRefusedUnpaid()
    {
        BrirevioSDK sdk = Sdk();
        string failure = null;
        sdk.Pay("100golds", "tester", new IPayListener(result => Assert.Fail("paid"), message => failure = message));
        // No failure yet: the callback comes only with the next frame.
        Assert.Null(failure);
        Engine.Frame(Program.frameTime);
        Assert.Contains("100golds", failure);
    }

    [Fact]
    public void PaidPurchaseIsConsumedOnce()
    {
        BrirevioSDK sdk = Sdk();
        PayResult paid = Buy(sdk, "tester");
        Assert.Equal("100golds", paid.productId);
        int consumed = 0;
        string failure = null;
        IConsumeListener listener = new IConsumeListener(() => consumed++, message => failure = message);
        sdk.ConsumePurchase(paid.productId, paid.cpOrderId, listener);
        // Both consumes of the same order are queued before the frame. Only one succeeds, and the
        // other fails with a message naming the order id.
        sdk.ConsumePurchase(paid.productId, paid.cpOrderId, listener);
        Engine.Frame(Program.frameTime);
        Assert.Equal(1, consumed);
        Assert.Contains(paid.cpOrderId, failure);
    }

    [Fact]
    public void InventoryListsUnconsumedPurchasesUntilConsumed()
    {
        BrirevioSDK sdk = Sdk();
        PayResult paid = Buy(sdk, "collector");
        List<PurchaseInfo> owned = null;
        IQueryListener query = new IQueryListener(list => owned = list, message => Assert.Fail(message));
        sdk.QueryInventory("collector", query);
        Engine.Frame(Program.frameTime);
        Assert.Equal(paid.cpOrderId, Assert.Single(owned).cpOrderId);
        bool consumed = false;
        sdk.ConsumePurchase(owned[0], new IConsumeListener(() => consumed = true, message => Assert.Fail(message)));
        // This second query is queued after the consume in the same frame and returns an empty
        // list, so the consume is applied first.
        sdk.QueryInventory("collector", query);
        Engine.Frame(Program.frameTime);
        Assert.True(consumed);
        Assert.Empty(owned);
    }
}
