using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    [Fact]
    public void APuzzleIsShownSolvedAndSaved()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 0, 0);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Instructions.instructions.gameObject.activeSelf);
        TestGame.Ok();

        Assert.Equal("Rook", TestGame.At("d1").GetComponent<Piece>().piece);
        TestGame.Drag("d1", "d8", 5);

        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(3, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][0]);
    }
}
