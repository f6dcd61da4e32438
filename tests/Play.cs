using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZXing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host unpaced with the game's first settings, and reads what it prints.
/// </summary>
public abstract class Play : IDisposable
{
    private static readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    protected Host host;

    protected Play()
    {
        Console.SetOut(output);
        Config.DEFAULT_LANGUAGE = "hu";
        Config.GAME_TYPE = GameType.HOME;
        Config.NAME = "minta teszt";
        LanguageManager.Instance.Init("hu");
        UnityEngine.Random.InitState(1);
        host = new Host(1f / 30, false);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    protected string Printed()
    {
        var printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) host.Command(command);
    }

    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();
    protected static bool Active(string path) => Host.Find(path).activeInHierarchy;
    protected static string Label() => Get<Text>(Active("UI/LabelForward") ? "UI/LabelForward/Text" : "UI/LabelBack/Text").text;

    protected void ToBoard() => Do("wait 1.2", "click Menu/Play", "wait 2.5");
    protected void Scan(string qr, bool negative = false) => Do("camera " + Qr(qr, negative), "wait 0.2", "camera none");
    protected void Cheat(string steps) => Do("touch5", "type UI/Cheat/Number " + steps, "click UI/Cheat/Send");

    /// <summary>
    /// Goes to the board, moves to the field by the cheat and scans its QR code.
    /// </summary>
    protected void Open(int field)
    {
        ToBoard();
        Cheat(field.ToString());
        Scan("field" + field.ToString("00"), field == 8);
    }

    /// <summary>
    /// A camera frame of the QR code, as a binary PPM written from ZXing.Net's encoder.
    /// </summary>
    protected static string Qr(string text, bool negative = false)
    {
        var m = new BarcodeWriterGeneric { Format = BarcodeFormat.QR_CODE, Options = { Width = 160, Height = 160 } }.Encode(text);
        var file = Path.Combine(Path.GetTempPath(), text + (negative ? "-negative" : "") + ".ppm");
        var pixels = Enumerable.Range(0, m.Width * m.Height).SelectMany(i => Enumerable.Repeat(m[i % m.Width, i / m.Width] != negative ? (byte)0 : (byte)255, 3));
        File.WriteAllBytes(file, Encoding.ASCII.GetBytes("P6\n" + m.Width + " " + m.Height + "\n255\n").Concat(pixels).ToArray());
        return file;
    }
}
