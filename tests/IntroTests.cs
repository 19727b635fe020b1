/*
 * Loads the logo scene after World.Start and checks the intro: the NPC spawned under DIED, the
 * animator flags set by the Move, Kick and Idle steps, and that playing the intro through ends on
 * the main menu scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class IntroTests
{
    [Fact]
    public void TheIntroShowsAFifthSizedNpcUnderDiedDrivesTheAnimatorsAndEndsInTheMainMenu()
    {
        World.Start();
        SceneManager.LoadScene("LogoScene");
        EngineLoop.RunFrames(3);
        var logo = Object.FindObjectOfType<LogoAnimation>();

        var npc = logo.transform.Find("DIED").GetChild(0);
        // The spawned NPC is a clone of one of the logo's NPC prefabs, so its name is one of
        // theirs plus (Clone); it is scaled to a fifth and active.
        Assert.Contains(npc.name, logo.NPCs.Select(n => n.name + "(Clone)"));
        Assert.Equal(Vector3.one / 5f, npc.localScale);
        Assert.True(npc.gameObject.activeInHierarchy);

        Animator player = logo.player.GetComponent<Animator>();
        Animator principal = logo.principal.GetComponent<Animator>();
        Animator monster = logo.monster.GetComponent<Animator>();
        logo.Move();
        Assert.True(player.GetBool("walk") && principal.GetBool("walk"));
        logo.Kick();
        Assert.True(monster.GetBool("beat") && principal.GetBool("boom"));
        // Idle must clear walk and beat and set stay on both the player and the monster.
        logo.Idle();
        Assert.False(player.GetBool("walk") || monster.GetBool("beat"));
        Assert.True(player.GetBool("stay") && monster.GetBool("stay"));

        Scenes.PlayIntro();
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
    }
}
