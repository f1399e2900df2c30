/*
 * Runs the game's host as a separate dotnet process for each test, feeds it a scripted list of
 * console commands, and checks the text it prints. Play starts the process, writes every command
 * at once, closes input and returns the whole output. InOrder and Numbers then search that text.
 * The checks match exact printed strings such as two-decimal positions and RGBA colours, so they
 * depend on the host's output format. Each Play call is a fresh process, so tests share no state;
 * several tests issue more than one load inside a single call.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the game through host/ as a player does, each run in its own process, and reads what it
/// prints.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Commands are joined with newlines, and a final newline is added so the last command is
    /// terminated like the others.
    /// </summary>
    private static string Play(params string[] commands)
    {
        // The path is quoted so a base directory containing spaces stays one argument to dotnet;
        // Host.dll is expected next to the test assembly.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            // Closing input marks the end of the script; without it a host that keeps reading
            // commands would never finish and ReadToEnd would hang.
            host.StandardInput.Close();
            // Output is read to the end before waiting for exit, because a host blocked on a full
            // output pipe would never exit.
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Each search starts at the index of the previous match, not after it. A part repeated back to
    /// back can therefore be satisfied by the same occurrence. On failure the message carries the
    /// full output for diagnosis.
    /// </summary>
    private static void InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (string part in parts)
        {
            at = output.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(at >= 0, $"missing, or out of order: {part}\n{output}");
        }
    }

    /// <summary>
    /// Returns capture group 1 of every match, parsed with the invariant culture so "0.60" reads
    /// the same on any machine; the pattern must contain a capturing group.
    /// </summary>
    private static float[] Numbers(string output, string pattern)
    {
        return Regex.Matches(output, pattern).Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    [Fact]
    public void MenuButtonsLoadTheirChapters()
    {
        // "load menu" between the clicks returns to the menu, so each button is pressed on the
        // menu screen, and the short wait lets the requested load run.
        string output = Play("click Button1", "wait 0.1", "load menu", "click Button2", "wait 0.1", "load menu", "click Button3", "wait 0.1");
        InOrder(output, "level beginning_part_1 loaded", "level cinema loaded", "level end loaded");
    }

    [Fact]
    public void FirstRoomPlaysThroughToTheSecond()
    {
        // The "25.00" prefix checks when the footsteps happen, not just that they happen; 62
        // seconds covers the whole scene through to the next level.
        string output = Play("load beginning_part_1", "wait 62");
        InOrder(output, "25.00 Door: plays footsteps", "Door: open = true", "Mother: shown",
            "\"Mother: You are awake at last.\"", "Mother1: shown", "\"Mother: Your father is home early tonight.\"",
            "Mother2: shown", "\"Mother: Stay in your room and keep quiet.\"", "Mother3: shown", "Mother3: hidden",
            "Door: open = false", "CameraFade: fade out", "level beginning_part_2 loaded");
    }

    [Fact]
    public void SecondRoomPlaysThroughToTheCinema()
    {
        // The controller is shown at 35 and again at 50 seconds to sample its heartbeat source,
        // which is expected at volume 0 and then volume 1.
        string output = Play("load beginning_part_2", "wait 35", "show \"First Person Controller\"", "wait 15",
            "show \"First Person Controller\"", "show \"Father Beside\"", "wait 10");
        InOrder(output, "12.00 First Person Controller: plays heartbeat", "Father: shown", "\"Father: Why is it so dark in here?\"",
            "clip heartbeat, loop True, volume 0,", "Father Pose: hidden", "Father Beside: shown", "\"Father: I am right here beside you.\"",
            "CameraFade: fade out", "clip heartbeat, loop True, volume 1,", "Father Beside: active, position (-1.00, 1.00, 0.00)",
            "level cinema loaded");
    }

    [Fact]
    public void LampFlashesRedMoreThanOnce()
    {
        // Each repeated element holds two commands, because Play joins on newlines; 90 of them
        // sample the lamp every half second for 45 seconds.
        string output = Play(new[] { "load beginning_part_2" }.Concat(Enumerable.Repeat("wait 0.5\nshow Lamp", 90)).ToArray());
        string[] colours = Regex.Matches(output, @"material lamp \(color (RGBA\([^)]*\))").Select(m => m.Groups[1].Value).ToArray();
        // A flash is a sample starting with RGBA(0.60 whose previous sample does not, so a long
        // red stretch counts once and the first sample never counts.
        int flashes = colours.Where((c, i) => c.StartsWith("RGBA(0.60") && i > 0 && !colours[i - 1].StartsWith("RGBA(0.60")).Count();
        Assert.True(flashes >= 2, string.Join("\n", colours));
    }

    [Fact]
    public void SeatSwapsTheLookAndDimsTheHall()
    {
        string output = Play("load cinema", "wait 16", "show Screen", "show \"Hall Light 1\"", "touch \"First Person Controller\" GameObject",
            "axis \"Mouse X\" 1", "wait 2", "show \"First Person Controller\"", "show \"Main Camera\"", "show Screen", "show \"Hall Light 1\"");
        InOrder(output, "First Person Controller: MouseLook1 disabled", "First Person Controller: FPSInputController disabled",
            "Spot Light: hidden", "People: stops audience", "Projector: AudioSource enabled",
            "First Person Controller: active, position (-6.41, 5.20, -23.60), rotation (0.00, 0.00, 0.00), scale (0.10, 0.30, 0.10)",
            "Main Camera: active, position (0.00, 0.00, 0.00), rotation (0.00, 90.00, 0.00)");
        // The pattern catches every printed Light component, so the four values follow command
        // order: Screen, Hall Light 1, then both again after seating. The hall goes from 1 to 0,
        // and the screen rises above 1.
        float[] light = Numbers(output, @"Light: intensity ([\d.]+)");
        Assert.Equal(new[] { 0f, 1f }, light.Take(2));
        Assert.True(light[2] > 1 && light[3] == 0, string.Join(", ", light));
    }

    [Fact]
    public void CinemaDialoguesSwapTheModelsRevealTheFatherAndLoadTheEnd()
    {
        string output = Play("load cinema", "touch \"First Person Controller\" GameObject", "wait 31");
        InOrder(output, "Boyfriend1: hidden", "Boyfriend2: shown", "Boyfriend2: hidden", "Boyfriend3: shown", "Boyfriend3: hidden",
            "Boyfriend4: shown", "Spot Light: shown", "\"Boyfriend: Do you like the film?\"", "MusicSingleton: plays music4",
            "Boyfriend4: hidden", "Father: shown", "Bear: shown", "Father Spot Light: plays sting", "PsiWaves: shown",
            "\"Father: Come home with me.\"", "CameraFade: fade out", "level end loaded");
        // The empty-actor entries are silent pauses: their text is never typed.
        Assert.DoesNotContain("(silence)", output);
    }

    [Fact]
    public void PsiWaveGrowsAndThrowsTheChairItTouches()
    {
        // Radius is read before and after the chair touch and must grow by more than 1 within one
        // second.
        string output = Play("load cinema", "touch \"First Person Controller\" GameObject", "wait 22", "show PsiWaves",
            "touch PsiWaves Chair1", "wait 1", "show PsiWaves", "show Chair1", "show Chair2");
        float[] radius = Numbers(output, @"radius ([\d.]+)");
        Assert.True(radius[1] > radius[0] + 1, string.Join(", ", radius));
        // Chair1 must no longer be printed at that position, while the untouched Chair2 keeps its
        // position and zero rotation.
        Assert.DoesNotContain("Chair1: active, position (2.00, 0.00, 4.00)", output);
        Assert.Contains("Chair2: active, position (4.00, 0.00, 4.00), rotation (0.00, 0.00, 0.00)", output);
    }

    [Fact]
    public void RevealedFigureFlickersThenKeepsItsMaterial()
    {
        // Samples fall at 21.8, 21.9, 23.1 and 24.1 seconds: the first two should be noise, the
        // last two the father material.
        string output = Play("load cinema", "touch \"First Person Controller\" GameObject", "wait 21.8", "show Father", "wait 0.1",
            "show Father", "wait 1.2", "show Father", "wait 1", "show Father");
        // The capture keeps the material name together with its colour and offset, so the two
        // noise samples can be told apart.
        string[] shown = Regex.Matches(output, @"Renderer: material (\w+ \(color [^)]*\), offset \([^)]*\))").Select(m => m.Groups[1].Value).ToArray();
        Assert.StartsWith("noise", shown[0]);
        Assert.StartsWith("noise", shown[1]);
        Assert.NotEqual(shown[0], shown[1]);
        Assert.StartsWith("father", shown[2]);
        Assert.StartsWith("father", shown[3]);
    }

    [Fact]
    public void SwingThatTouchesTheFatherIsEndingOne()
    {
        string output = Play("load end", "wait 14", "button Fire1 1", "wait 0.1", "touch Father Hand", "wait 16");
        InOrder(output, "Door: open = true", "Hand: plays swing", "MusicSingleton: plays music6", "Father Alive: hidden",
            "Father Dead: shown", "Blood: shown", "Door: plays door closing", "Door: open = false", "Blood: animation played",
            "f3: shown", "\"Father: So this is how it ends.\"", "\"Father: I forgive you.\"", "CameraFade: fade out",
            "level Credits loaded", "Credits: 1 of 3 endings reached");
        // The blood animation must play exactly once in the whole run.
        Assert.Single(Regex.Matches(output, "Blood: animation played"));
    }

    [Fact]
    public void RiseAndExitAreEndingsTwoAndThreeAndCreditsCountThem()
    {
        // Both endings run in one process, so the credits count rising from 1 to 2 shows the count
        // carries across level loads.
        string output = Play("load end", "touch end3 \"First Person Controller\"", "wait 0.5", "show \"First Person Controller\"", "wait 2",
            "load end", "touch End1Full \"First Person Controller\"", "wait 2");
        InOrder(output, "Hand: hidden", "First Person Controller: CharacterController disabled", "Body: shown",
            "First Person Controller: active, position (0.00, 7.0", "CameraFade: fade out to RGBA(1.00, 1.00, 1.00, 1.00) over 1 s",
            "level Credits loaded", "Credits: 1 of 3 endings reached", "level end loaded",
            "CameraFade: fade out to RGBA(0.00, 0.00, 0.00, 1.00) over 1 s", "level Credits loaded", "Credits: 2 of 3 endings reached");
    }

    [Fact]
    public void End1ShowsTheFatherWhoseDialogueHidesHimAndTheOldFatherSpeaks()
    {
        string output = Play("load end", "touch End1 \"First Person Controller\"", "wait 10");
        InOrder(output, "Father End1: shown", "End1: hidden", "\"Father: So this is how it ends.\"", "\"Father: I forgive you.\"",
            "Father End1: hidden");
        // A separate search from the start of the output, so the old father's lines may interleave
        // with the sequence above.
        InOrder(output, "Old Father: \"Old father: I waited for you a long time.\"", "Old Father: \"Old father: Go now. Leave this house.\"");
    }

    [Fact]
    public void PlayerTurnsAndWalksWhereItFaces()
    {
        string output = Play("load beginning_part_1", "axis \"Mouse X\" 1", "wait 0.1", "axis \"Mouse X\" 0", "axis Vertical 1", "wait 1",
            "show \"First Person Controller\"");
        // The expected pose combines 0.1 s of turning, which gives 75 degrees of yaw, with one
        // second of walking along the new facing.
        Assert.Contains("First Person Controller: active, position (5.68, 1.00, 1.52), rotation (0.00, 75.00, 0.00)", output);
    }

    [Fact]
    public void MusicCarriesOnAcrossALoad()
    {
        string output = Play("load beginning_part_1", "wait 1", "load beginning_part_2", "wait 1", "show MusicSingleton");
        // A MusicSingleton is destroyed after the load, yet show still finds music1 playing, so
        // the music is not restarted.
        InOrder(output, "MusicSingleton: plays music1", "level beginning_part_2 loaded", "MusicSingleton: destroyed",
            "AudioSource: clip music1, loop True, volume 1, isPlaying True");
    }

    [Fact]
    public void CamSwapLeavesOnlyCameraTwo()
    {
        string output = Play("load end", "send \"First Person Controller\" camSwap 2", "show camera1", "show camera2");
        // The indented "  Camera: " entry must follow camera2's line, so camera2 itself prints an
        // enabled Camera component.
        InOrder(output, "camera1: Camera disabled", "camera2: Camera enabled", "Camera (disabled)", "camera2: active", "  Camera: ");
    }

    [Fact]
    public void TouchesWithoutASwingOrByAnotherNameDoNothingAndBlowEndAllowsASecondSwing()
    {
        // The touches come before any swing, or from names other than the father, so none of them
        // may trigger an ending.
        string output = Play("load end", "touch Father Hand", "touch End1 Hand", "touch End1Full Hand", "touch Hand \"First Person Controller\"",
            "button Fire1 1", "wait 0.5", "send Hand blowEnd", "wait 0.5");
        Assert.DoesNotContain("Father Alive: hidden", output);
        Assert.DoesNotContain("End1: hidden", output);
        Assert.DoesNotContain("CameraFade", output);
        Assert.DoesNotContain("CharacterController disabled", output);
        // Fire1 stays at 1, so once blowEnd is sent a second swing is expected, making two in
        // total.
        Assert.Equal(2, Regex.Matches(output, "Hand: plays swing").Count);
    }
}
