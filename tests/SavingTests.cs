/*
 * Checks what survives a quit and restart. Values set through Valutes and Inventory and written
 * when the application quits are read back by new instances after EngineLoop.Reset(true). A saved
 * location snapshot rolls values back.
 */
using UnityEngine;
using Xunit;

public class SavingTests
{
    public SavingTests()
    {
        // xUnit builds a new instance for each test, so every test starts from a fresh reset.
        EngineLoop.Reset();
    }

    [Fact]
    public void WhatIsSetAndWrittenByQuittingIsWhatTheNextStartReadsAndALocationRollsBack()
    {
        var valutes = new Valutes();
        var inventory = new Inventory();
        Assert.Equal(3, valutes.fruits);
        Assert.Equal(5f, valutes.moneyAll);

        valutes.ChangePoints(2.5f);
        valutes.ChangeFruits(4, true);
        valutes.SaveOrRestoreLocation(true);
        inventory.SaveOrRestoreLocation(true);
        inventory.ChangeObjectValue("Knife", 1);
        inventory.ChangeObjectValue("Knife", 1);
        inventory.OpenItem("Cyclop");
        inventory.SaveValutes();
        valutes.ChangePoints(1f);
        Application.Quit();
        EngineLoop.Reset(true);

        var restoredValutes = new Valutes();
        var restoredInventory = new Inventory();
        // Money is 2.5 plus the 1 added after the location save, so 3.5. Fruits were set to 4, two
        // knife additions give 2, and Cyclop was opened while Hunk was not.
        Assert.Equal(3.5f, restoredValutes.money);
        Assert.Equal(4, restoredValutes.fruits);
        Assert.Equal(2, PlayerPrefs.GetInt("Knife"));
        Assert.True(restoredInventory.items["Cyclop"]);
        Assert.False(restoredInventory.items["Hunk"]);

        // Restoring the snapshot taken before the knife was added brings money back to 2.5 and
        // empties the objects.
        valutes.SaveOrRestoreLocation(false);
        inventory.SaveOrRestoreLocation(false);
        Assert.Equal(2.5f, new Valutes().money);
        Assert.Empty(inventory.objects);
    }
}
