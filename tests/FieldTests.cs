/*
 * Plays the board's fields through their own games on the Play base: the quiz, the scroll picture,
 * the fortune wheel, the milk can, the AR content, the cinema, and the finish with its sharing.
 * StartQuiz, Spin and Celebrate bring a field to a state that more than one test needs. Results
 * are read from the label, from which objects are active, from component state and from printed
 * lines. Markers count as seen only after "target NAME found" and a wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class FieldTests : Play
{
    [Fact]
    public void QuizMovesForwardOnTheRightAnswerAndBackOnAWrongOne()
    {
        Open(1);
        var (panel, quiz) = StartQuiz("Board/Field01/Quiz/");
        // Text quizzes appear on panel QuizA and all other quiz types on QuizB.
        Assert.Equal(panel.EndsWith("QuizA/"), quiz.type == QuizContent.QuizType.Text);
        Do("click " + panel + "Answer" + quiz.answerCorrectIndex, "click Board/Field01/Quiz/Right/OK");
        // A right answer on field 1 moves one forward, and cheating 5 from field 2 reaches field
        // 7: 1 + 1 + 5 = 7.
        Assert.Equal("Lépj előre 1 mezőt!", Label());
        Cheat("5");
        Scan("field07");
        (panel, quiz) = StartQuiz("Board/Field07/Quiz/");
        // (correct + 1) % 4 picks another of the four answers; a correct index of 3, for example,
        // gives 0.
        Do("click " + panel + "Answer" + (quiz.answerCorrectIndex + 1) % 4, "click Board/Field07/Quiz/Wrong/OK");
        Assert.Equal("Lépj vissza 1 mezőt!", Label());
    }

    /// <summary>
    /// Starts the quiz at PATH: the panel it shows, and the quiz whose question stands there.
    /// </summary>
    private (string, QuizContent) StartQuiz(string path)
    {
        Do("click " + path + "Popup/Start");
        var panel = path + (Active(path + "QuizA") ? "QuizA/" : "QuizB/");
        // Single throws unless exactly one quiz's label in the current language matches the shown
        // question, so questions must differ in their text.
        return (panel, QuizDatabase.QuizList.Single(q => LanguageManager.Instance.GetLabel(q.question) == Get<Text>(panel + "Question").text));
    }

    [Fact]
    public void ScrollPictureIsWonByFindingTheTargetAndLostWhenTimeRunsOut()
    {
        Open(2);
        Assert.StartsWith("scroll", Get<Image>("Board/Field02/ScrollPic/Game/Picture").sprite.name);
        Do("click Board/Field02/ScrollPic/Start/Go", "wait 1", "click Board/Field02/ScrollPic/Game/Picture/Target", "wait 0.1");
        Assert.True(Active("Board/Field02/ScrollPic/Won"));
        // Found after about a second, the timer reads 00:29; the second round waits past the full
        // time and must end at 00:00 with the gong clip.
        Assert.Equal("00:29", Get<Text>("Board/Field02/ScrollPic/Game/Timer").text);
        Do("click Board/Field02/ScrollPic/Won/OK");
        Assert.True(Active("Dice/DiceUI"));
        // A cheat of 0 keeps the player on field 2, so the same game can be played again and lost.
        Cheat("0");
        Scan("field02");
        Do("click Board/Field02/ScrollPic/Start/Go", "wait 30.1");
        Assert.True(Active("Board/Field02/ScrollPic/Lost"));
        Assert.Equal("00:00", Get<Text>("Board/Field02/ScrollPic/Game/Timer").text);
        Assert.Equal("gong", Get<AudioSource>("Board/Field02/ScrollPic").clip.name);
    }

    /// <summary>
    /// Spins the wheel with the marker seen; RESULT is the panel the wheel stops at.
    /// </summary>
    private void Spin(int result)
    {
        Open(11);
        Do("click Board/Field11/Wheel/Start/Spin", "target Target11 found", "wait 1");
        // With the marker seen, the wheel turns after one second, and at four seconds no result
        // panel is shown yet.
        Assert.True(Get<Rigidbody>("Board/Field11/Wheel/Wheel").angularVelocity.magnitude > 0.1f);
        // Searches seeds 0 to 98 for the first whose System.Random draws result from Next(0, 3),
        // then seeds the engine's random with it to fix where the wheel stops. First throws if no
        // seed in that range matches.
        UnityEngine.Random.InitState(Enumerable.Range(0, 99).First(seed => new System.Random(seed).Next(0, 3) == result));
        Do("wait 4");
        Assert.DoesNotContain(new[] { "Forward2", "Back1", "BackByName" }, r => Active("Board/Field11/Wheel/" + r));
        Do("wait 20");
    }

    [Fact]
    public void FortuneWheelStopsAtAResultThatEndsTheField()
    {
        Spin(0);
        Assert.True(Get<Rigidbody>("Board/Field11/Wheel/Wheel").angularVelocity.magnitude <= 0.1f);
        Do("click Board/Field11/Wheel/Forward2/OK");
        // Result 0 is Forward2, and from field 11 it reaches only the last field, so the label
        // asks for a single step.
        Assert.Equal("Lépj előre 1 mezőt!", Label());
        Assert.Contains("Last field!", Printed());
    }

    [Fact]
    public void PlayerNameSetsTheWheelsJumpBack()
    {
        Do("wait 1.2", "type Menu/Name Anna");
        // The typed name is kept in Config.NAME, and the BackByName step count depends on it: 4
        // for Anna and 11 for the longer name.
        Assert.Equal("Anna", Config.NAME);
        Spin(2);
        Do("click Board/Field11/Wheel/BackByName/OK");
        Assert.Equal("Lépj vissza 4 mezőt!", Label());
        Do("back", "wait 2.5", "type Menu/Name Kovács Annamária");
        Spin(2);
        Do("click Board/Field11/Wheel/BackByName/OK");
        Assert.Equal("Lépj vissza 11 mezőt!", Label());
    }

    [Fact]
    public void MilkCanCountsOnlySeenTimeThenJumpsToTheMailsField()
    {
        Open(4);
        Do("click Board/Field04/MilkCan/Popup/Start", "target Target04 found", "wait 10", "target Target04 lost", "wait 10");
        // While the marker is lost, the can's animation is held at speed 0.
        Assert.Equal(0f, Get<Animator>("Board/Field04/MilkCan/Can").speed);
        Do("target Target04 found", "wait 4");
        // SingleOrDefault with -1 as its default: no mail is shown four seconds after the marker
        // returns, and exactly one is shown four seconds later.
        var mail = Enumerable.Range(0, 3).SingleOrDefault(i => Active("Board/Field04/MilkCan/Mail" + i), -1);
        Assert.Equal(-1, mail);
        Do("wait 4");
        mail = Enumerable.Range(0, 3).Single(i => Active("Board/Field04/MilkCan/Mail" + i));
        Assert.True(Vector3.Distance(Host.Find("Board/Field04/MilkCan/Can/Message").transform.position, Camera.main.transform.position) < 1);
        Do("click Board/Field04/MilkCan/Mail" + mail + "/OK");
        // Mails 0, 1 and 2 send the player to fields 6, 8 and 2.
        Assert.Equal("Menj a(z) " + Utils.GetPostfixedNumber(new[] { 6, 8, 2 }[mail]) + " mezőre!", Label());
    }

    [Fact]
    public void ArContentPlaysOnlyWhileTheMarkerIsSeen()
    {
        Open(5);
        Assert.DoesNotContain("Exception", Printed());
        Do("click Board/Field05/ARContent/Popup/Start");
        Assert.True(Active("Board/Field05/ARContent/Model"));
        Assert.Equal(0f, Get<Animator>("Board/Field05/ARContent/Model").speed);
        Assert.False(Get<AudioSource>("Board/Field05/ARContent").isPlaying);
        Do("target Target05 found", "wait 4");
        Assert.True(Get<AudioSource>("Board/Field05/ARContent").isPlaying);
        // The point cache's time follows the seen time, about 4 after four seen seconds.
        Assert.InRange(Get<MegaPointCache>("Board/Field05/ARContent/Model/PointCache").time, 3.8f, 4.1f);
        // Next stays hidden through the two lost seconds and appears only after 1.1 more seconds
        // seen.
        Do("target Target05 lost", "wait 2");
        Assert.False(Active("Board/Field05/ARContent/Next"));
        Do("target Target05 found", "wait 1.1");
        Assert.True(Active("Board/Field05/ARContent/Next"));
        Do("click Board/Field05/ARContent/Next");
        Assert.True(Active("Dice/DiceUI"));
        Assert.False(Active("Board/Field05/ARContent"));
    }

    [Fact]
    public void CinemaPlaysTheVideoWhileTheMarkerIsSeen()
    {
        Open(9);
        var video = Get<VideoPlayer>("Board/Field09/Cinema");
        // Key T does not play the video before Start, and it plays the video once Start has set
        // the address.
        Do("key T");
        Assert.False(video.isPlaying);
        Do("key G", "click Board/Field09/Cinema/UI/Start");
        Assert.EndsWith("StreamingAssets/cinema.mp4", video.url);
        Assert.False(video.isPlaying);
        Do("key T");
        Assert.True(video.isPlaying);
        Do("key G", "target Target09 found", "wait 5.1");
        Assert.True(Active("Board/Field09/Cinema/Next"));
        Do("click Board/Field09/Cinema/Next", "wait 0.3");
        Assert.False(video.isPlaying);
        Assert.True(Active("Dice/DiceUI"));
    }

    /// <summary>
    /// Opens the finish, celebrates with its marker seen and lets the fireworks run.
    /// </summary>
    private void Celebrate()
    {
        Open(12);
        Assert.True(Active("Board/Field12/Finish/End"));
        Assert.False(Active("Board/Field12/Finish/Round"));
        Do("click Board/Field12/Finish/End/Celebrate", "target Target12 found", "wait 5.1");
    }

    [Fact]
    public void FinishShowsTheEndAndFireworksOnEitherBoard()
    {
        // The Giant menu choice sets the game type, and the finish show is then scaled by 3.
        Do("wait 1.2", "click Menu/Giant");
        Assert.Equal(GameType.GIANT, Config.GAME_TYPE);
        Celebrate();
        Assert.Equal(Vector3.one * 3, Host.Find("Board/Field12/Finish/Show").transform.localScale);
        var fireworks = Get<ParticleSystem>("Board/Field12/Finish/Show/Fireworks");
        Assert.True(fireworks.isPlaying && fireworks.particleCount > 0);
        Do("click Board/Field12/Finish/Show/Rocket");
        Assert.Equal(11, fireworks.particleCount);
        Do("wait 1.2");
        Assert.True(Get<AudioSource>("Board/Field12/Finish/Show/Fireworks").isPlaying);
        Assert.True(Active("Board/Field12/Finish/Next"));
    }

    [Fact]
    public void SharesByMailFacebookAndTheShareSheet()
    {
        Celebrate();
        Do("click Board/Field12/Finish/Next", "click Board/Field12/Finish/Share/Mail");
        Assert.True(Active("Board/Field12/Finish/Shared"));
        Do("click Board/Field12/Finish/Share/Facebook", "click Board/Field12/Finish/Share/Sheet");
        var printed = Printed();
        // Mail and the share sheet carry a screenshot, and the Facebook view does not.
        Assert.Contains("Share via mail, subject: Sample email, screenshot attached", printed);
        Assert.Contains("Share via Facebook, address: https://campaign-site.example/hu", printed);
        Assert.Contains("Share via share sheet, screenshot attached", printed);
    }
}
