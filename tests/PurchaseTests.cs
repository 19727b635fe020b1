/*
 * Checks in-app purchase flows using the test approval switch. A dialog choice that needs a
 * missing item offers purchase buttons, and money can be bought from the pause menu. Offers lists
 * the product ids of the enabled IAPButtons under the dialog button panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class PurchaseTests
{
    static string[] Offers()
    {
        return GameManager.instance.dialogButtonPanel.Cast<Transform>().Select(o => o.GetComponent<IAPButton>()).Where(b => b.enabled).Select(b => b.productId).ToArray();
    }

    [Fact]
    public void AnOptionsMissingItemIsOfferedAndOnlyAnApprovedPurchaseAddsItAndRebuildsTheNode()
    {
        World.Location("Recess");
        // The box sits on the player, so the tap opens its dialog at once.
        Scenes.Interactive("DlgBox", GameObject.FindGameObjectWithTag("Player").transform.position);
        EngineLoop.RunFrames(2);
        Program.Tap();
        Assert.Equal(new[] { "buy_item0", "buy_item1" }, Offers());

        // Without approval, the purchase adds no knife and the offers stay as they were.
        World.Click("Use knife");
        Assert.False(World.Game.inventory.objects.ContainsKey("Knife"));
        Assert.Equal(new[] { "buy_item0", "buy_item1" }, Offers());

        // One approval covers one purchase: the next click buys the knife and its offer
        // disappears, and a further click spends the knife and closes the dialog.
        IAPButton.ApproveNextPurchaseForTest();
        World.Click("Use knife");
        Assert.Equal(1, World.Game.inventory.objects["Knife"]);
        Assert.Equal(new[] { "buy_item0" }, Offers());
        World.Click("Use knife");
        Assert.Equal(0, World.Game.inventory.objects["Knife"]);
        Assert.False(GameManager.instance.dialogPanel.activeSelf);
    }

    [Fact]
    public void BuyMoneyAddsFiveOnlyWhenApprovedAndTheShopAndDonateReturnToTheLastScene()
    {
        World.Location("Recess");
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(2);
        World.Click("Buy money");
        Assert.Equal(0f, World.Game.valutes.money);
        IAPButton.ApproveNextPurchaseForTest();
        World.Click("Buy money");
        Assert.Equal(5f, World.Game.valutes.money);

        // The shop reached from the pause menu is not the donation page and returns to Recess;
        // reached from the main menu's Support us it is, and it returns to the menu.
        World.Click("Shop");
        Assert.Equal("InAppScene", SceneManager.GetActiveScene().name);
        Assert.False(World.Game.Donaters);
        World.Click("Back");
        Assert.Equal("RecessScene", SceneManager.GetActiveScene().name);

        World.Menu();
        World.Click("Support us");
        Assert.Equal("InAppScene", SceneManager.GetActiveScene().name);
        Assert.True(World.Game.Donaters);
        World.Click("Back");
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
    }
}
