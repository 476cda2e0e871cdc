using System.Collections.Generic;
using System.Reflection;
using Basic.Managers;
using PureMVC.Patterns;
using Xunit;

// Tutorial: the guide module as the login adds it, with a new role's progress (nothing passed; the tests' role has
// passed all, so its 33001 answer, which only fills an empty progress, is left), shows the first step of the guided
// fight; a tap goes on to the next step and the step's progress goes to the server (33002).
[Collection("game")]
public class TutorialTests
{
    private readonly GameFixture _game;

    public TutorialTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheFirstStepGoesOnToTheNextAndItsProgressIsSent()
    {
        // The test adds the guide module itself, as the login would, and removes it in finally.
        ModuleManager.instance.AddAdditionalModule(typeof(GuideModule));
        GuideMediator guide = Facade.Instance.RetrieveMediator(GuideMediator.NAME) as GuideMediator;
        // A progress holding only NONE reads as a new role's: nothing passed. It is not empty, so
        // the 33001 answer leaves it as it is.
        typeof(GuideMediator).GetField("_overToturials", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(guide, new List<ToturialType> { ToturialType.NONE });
        try
        {
            // as the guided fight does when it starts
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.BATTLE_FORMATION, 0 });
            GameFixture.Expect(() => GameFixture.Text("GUI_Toturial/txtContent") == "Your heroes fight on their own. Watch your first battle!", "the first step shows");
            int sent = _game.requests.FindAll(code => code == 33002).Count;
            _game.Click("GUI_Toturial/imgHitRect");
            GameFixture.Expect(() => GameFixture.Text("GUI_Toturial/txtContent") == "Heroes gain energy as they fight and cast their great skill when it is full.", "the second step shows");
            Assert.Equal(sent + 1, _game.requests.FindAll(code => code == 33002).Count);
            // One tap passes BATTLE_FORMATION; MATCH_1 passes only on the next tap.
            Assert.True(GuideModule.IsToturialPassed(ToturialType.BATTLE_FORMATION));
            Assert.False(GuideModule.IsToturialPassed(ToturialType.MATCH_1));
            _game.Click("GUI_Toturial/imgHitRect");
            GameFixture.Expect(() => GameFixture.Active("GUI_Toturial") == null, "the tutorial hides after its last step");
            Assert.True(GuideModule.IsToturialPassed(ToturialType.MATCH_1));
        }
        finally
        {
            // The module is removed even when a check fails, so later tests in the shared game run
            // without the guide.
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        }
    }
}
