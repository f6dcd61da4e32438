using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Vuforia;
using Xunit;

public class BoardTests : Play
{
    [Fact]
    public void StartsAtTheStartFieldWaitingForItsQr()
    {
        ToBoard();
        // A fresh board points the player to the start field and keeps the Start panel and the
        // dice body hidden until the start QR is read.
        Assert.Equal("Menj a(z) START mezőre!", Label());
        Assert.False(Active("Board/Field00/Start"));
        Assert.False(Active("Dice/Body"));
        Assert.Contains("Round: 1, Next field: Start", Printed());
    }

    [Fact]
    public void ScansTheActualFieldsQrOnlyAndANegativeQrInverted()
    {
        ToBoard();
        // Field 3 is not the next field, so its QR changes nothing, and an unknown code only shows
        // up as a printed InvalidOperationException.
        Scan("field03");
        Assert.False(Active("Board/Field03/Multiplier"));
        Scan("nothing");
        Assert.Contains("InvalidOperationException", Printed());
        Scan("field00");
        Assert.True(Active("Board/Field00/Start"));
        // Cheating 8 makes field 8 the next one, and only its QR read inverted, the second
        // argument true, opens the Back panel.
        Cheat("8");
        Scan("field08");
        Assert.False(Active("Board/Field08/Back"));
        Scan("field08", true);
        Assert.True(Active("Board/Field08/Back"));
    }

    [Fact]
    public void FindsAndLosesTheImageTargetOnlyWhileTracking()
    {
        Open(5);
        // The target is seen before the popup's Start, while no handler hears it, so nothing about
        // it may be printed.
        Do("target Target05 found", "wait 0.1");
        Assert.DoesNotContain("Vuforia found", Printed());
        Do("click Board/Field05/ARContent/Popup/Start");
        Assert.Contains("Real field found: 5", Printed());
        Assert.False(Active("UI/LabelAR"));
        Do("target Target05 lost", "wait 0.1");
        Assert.Contains("Vuforia lost: Target05", Printed());
        Do("show");
        Assert.Contains("Model: hidden", Printed());
        Assert.True(Active("UI/LabelAR"));
    }

    [Fact]
    public void ThrowsTheDiceBySwipingAndAdvances()
    {
        ToBoard();
        Scan("field00");
        Do("click Board/Field00/Start/Go");
        Assert.True(Active("Dice/DiceUI"));
        // Neither a slow 100-pixel swipe over a second nor a swipe that does not move throws the
        // dice, while the 1400-pixel swipe in a quarter second does.
        Do("swipe 540 300 540 400 1", "swipe 540 300 540 300 0", "wait 3");
        Assert.True(Active("Dice/DiceUI"));
        Do("swipe 540 300 560 1700 0.25");
        Assert.False(Active("Dice/DiceUI"));
        Do("wait 8");
        // The digit thrown is read from the printed line, and the label must ask for exactly that
        // many steps.
        var thrown = Regex.Match(Printed(), @"Dice: (\d)").Groups[1].Value;
        Assert.Equal("Lépj előre " + thrown + " mezőt!", Label());
        Assert.Equal(1, Get<AudioSource>("Dice/Body").volume);
        Assert.False(Active("Dice/Body"));
    }

    [Fact]
    public void FieldEndEventsSetFieldsAndHungarianJumpLabels()
    {
        Open(8);
        Do("click Board/Field08/Back/OK");
        Assert.Equal("Menj a(z) 2-es mezőre!", Label());
        Assert.True(Active("UI/LabelBack"));
        Scan("field02");
        Assert.True(Active("Board/Field02/ScrollPic"));
    }

    [Fact]
    public void MultipliesTheDiceAndMovesByItsParity()
    {
        Open(3);
        Do("click Board/Field03/Multiplier/Double", "swipe 540 300 560 1700 0.25", "wait 8");
        var forward = int.Parse(Regex.Match(Label(), @"\d+").Value);
        Assert.True(Active("UI/LabelForward") && forward % 2 == 0);
        // The cheat is chosen so that 3 + forward + cheat = 6, the field scanned next; a forward
        // of 4, for example, gives -1.
        Cheat((6 - 3 - forward).ToString());
        Scan("field06");
        Do("swipe 540 300 560 1700 0.25", "wait 8");
        var moved = int.Parse(Regex.Match(Label(), @"\d+").Value);
        Assert.Equal(moved % 2 == 0, Active("UI/LabelForward"));
    }

    [Fact]
    public void CheatOpensOnFiveTouchesAndKeepsTheLastNumber()
    {
        ToBoard();
        Do("touch5");
        Assert.True(Active("UI/Cheat"));
        // A valid 3 followed by empty input prints a FormatException on Send, yet the last number
        // read, 3, is still applied.
        Do("type UI/Cheat/Number 3", "type UI/Cheat/Number", "click UI/Cheat/Send");
        Assert.Contains("FormatException", Printed());
        Assert.False(Active("UI/Cheat"));
        Assert.Equal("Lépj előre 3 mezőt!", Label());
        Cheat("40");
        Assert.Contains("Last field!", Printed());
        Scan("field12");
        Assert.True(Active("Board/Field12/Finish"));
    }

    [Fact]
    public void SwitchesCamerasMirroringTheFrontOneAndSwapsTheFlash()
    {
        ToBoard();
        Do("click UI/FrontCamera");
        Assert.True(Active("UI/ChangePicture"));
        Do("wait 1.2");
        Assert.False(Active("UI/ChangePicture"));
        Do("show");
        Assert.Contains("camera front running, mirrored, flash off", Printed());
        Do("click UI/BackCamera", "click UI/Flash", "wait 1.2", "show");
        Assert.Contains("camera back running, not mirrored, flash on", Printed());
        // The torch is switched off outside the game, and pausing then resuming must bring back
        // the flash chosen with the Flash button.
        CameraDevice.Instance.SetFlashTorchMode(false);
        Do("pause", "resume", "wait 1.1");
        Assert.True(CameraDevice.Instance.flash);
    }

    [Fact]
    public void WireframeHandlerShowsItsContentWhileTracked()
    {
        Open(5);
        Do("click Board/Field05/ARContent/Popup/Start", "target Wireframe found", "wait 0.1", "target Wireframe lost", "wait 0.1");
        Assert.False(Get<Renderer>("Wireframe/Frame").enabled);
        Assert.False(Get<WireframeBehaviour>("Wireframe/Frame").enabled);
        Do("target Wireframe found", "wait 0.1");
        Assert.True(Get<Renderer>("Wireframe/Frame").enabled);
        Assert.Contains("Trackable Wireframe found", Printed());
    }
}
