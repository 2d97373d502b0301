/*
 * Tests the sound manager through Lua and C#. The constructor writes the sound bundles to disk
 * once per process. It reads the manager's three private audio sources by reflection, stops them,
 * turns both sound preferences on and registers five names from Lua. Each test then plays a sound,
 * steps the engine with Until while bundles load on worker threads, and checks clip name, loop,
 * pitch, volume and playing state. All tests share one static manager, so each relies on the
 * constructor resetting the sources and preferences first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using LuaFramework;
using UnityEngine;
using Xunit;

public class SoundTests
{
    /// <summary>
    /// Set after the first instance writes the bundles, so later test instances skip rewriting
    /// them.
    /// </summary>
    static bool made;
    readonly SoundManager sm;
    readonly AudioSource bg, guide, ui;

    public SoundTests()
    {
        World.Start();
        if (!made)
        {
            made = true;
            // MissA is registered in Lua below but gets no bundle here; the missing-sound test
            // relies on that gap.
            foreach (var n in "BgmA BgmB ClickA GuideA GroupA11 GroupB11 GroupA12 GroupB12 GroupA13 GroupB13".Split(' ')) Sound(n);
        }
        sm = AppFacade.soundManager;
        // Reads a private field by name; if the field is renamed, GetField returns null and the
        // constructor throws.
        AudioSource F(string n) => (AudioSource)typeof(SoundManager).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sm);
        bg = F("BGaudio"); guide = F("Guideaudio"); ui = F("UIaudio");
        // Stops all three sources so that isPlaying checks start from silence, whatever the
        // previous test left playing.
        sm.Stop(); sm.StopGuide(); sm.StopUI();
        // Preferences persist across tests, and the flag test turns both off, so both are set on
        // again here.
        PlayerPrefs.SetInt("HFramework_SoundEffect", 1);
        PlayerPrefs.SetInt("HFramework_BackSound", 1);
        // Every name keeps the snd/ prefix, which matches the bundle folder, and is registered
        // with group 0.
        World.Lua("local sm, names = ... for n in string.gmatch(names, '%S+') do sm:Add(SoundInfoBase.New(n, 0)) end", sm,
            "snd/BgmA snd/BgmB snd/ClickA snd/GuideA snd/MissA");
    }

    // A sound bundle in the package folder, "snd/<name>.unity3d" (a path, as ResourceManager takes it when it unloads
    // one), holding one 30 s WAV (byte rate 8000).
    static void Sound(string name)
    {
        // 30 s of one-byte mono samples at 8000 per second gives 240000 data bytes.
        const int n = 30 * 8000;
        var w = new MemoryStream();
        var b = new BinaryWriter(w);
        // 44-byte PCM header: the RIFF size is 36 plus the data length, followed by a 16-byte fmt
        // chunk.
        b.Write("RIFF".ToCharArray()); b.Write(36 + n); b.Write("WAVEfmt ".ToCharArray()); b.Write(16);
        // Format 1 (PCM), 1 channel, 8000 Hz, byte rate 8000, block align 1, 8 bits per sample.
        b.Write((short)1); b.Write((short)1); b.Write(8000); b.Write(8000); b.Write((short)1); b.Write((short)8);
        b.Write("data".ToCharArray()); b.Write(n); b.Write(new byte[n]);
        // The bundle file name is lower-cased, while the asset inside keeps the mixed case that
        // the tests compare with clip.name.
        World.Bundle(Path.Combine(World.Root, "streaming", "data", "snd", name.ToLower() + ".unity3d"), (name + ".wav", w.ToArray()));
    }

    // Bundles are read on worker threads: runs frames with real time between them, at most about 3 s.
    static void Until(Func<bool> done)
    {
        // Runs at most 300 frames of 1/30 s, each followed by a 10 ms sleep. On timeout it returns
        // without failing, so the assertions after it report the problem.
        for (int i = 0; i < 300 && !done(); i++) { Engine.Step(1f / 30); Thread.Sleep(10); }
    }

    [Fact]
    public void LuaRegistersAndPlaysBackgroundEffectAndGuideSounds()
    {
        var r = World.Lua(@"local sm = ... local a = sm:Add(SoundInfoBase.New('snd/NewOne', 0))
            local b = sm:Add(SoundInfoBase.New('snd/NEWONE', 0))
            sm:PlayBacksound('snd/BgmA') sm:PlaySoundEffect('snd/ClickA') sm:PlayGuideSound('snd/GuideA') return a, b", sm);
        // Adding 'snd/NewOne' and then 'snd/NEWONE' yields the same object, so Add matches names
        // regardless of case.
        Assert.Same(r[0], r[1]);
        Until(() => bg.isPlaying && ui.isPlaying && guide.isPlaying);
        Assert.Equal("BgmA", bg.clip.name);
        Assert.True(bg.loop && bg.isPlaying);
        Assert.True(ui.isPlaying);
        Assert.True(guide.isPlaying && guide.loop && guide.clip.name == "GuideA");
        // Pause and UnPause without a source act on the background source.
        sm.Pause();
        Assert.False(bg.isPlaying);
        sm.UnPause();
        Assert.True(bg.isPlaying);
        World.Lua("local sm = ... sm:PlayBacksound('snd/BgmB')", sm);
        // Waits on the clip name, because isPlaying is already true from BgmA.
        Until(() => bg.clip != null && bg.clip.name == "BgmB");
        Assert.True(bg.isPlaying && bg.clip.name == "BgmB");
        sm.Stop();
        sm.StopGuide();
        sm.StopUI();
        Assert.False(bg.isPlaying || guide.isPlaying || ui.isPlaying);
    }

    [Fact]
    public void PlayOnASourceUsesEffectVolumeLoopAndSpeed()
    {
        var go = new GameObject("SoundSource");
        var src = go.AddComponent<AudioSource>();
        // Effect volume 0 sets the source volume to 0.00001 rather than 0, loop true sets loop,
        // and 1.5 becomes the pitch.
        World.Lua("local sm, src = ... sm:SetEffectVolume(0) sm:Play('snd/ClickA', src, true, 1.5)", sm, src);
        Until(() => src.isPlaying);
        Assert.Equal("ClickA", src.clip.name);
        Assert.True(src.loop && src.isPlaying);
        Assert.Equal(1.5f, src.pitch);
        Assert.Equal(0.00001f, src.volume);
        sm.Pause(src);
        Assert.False(src.isPlaying);
        sm.UnPause(src);
        Assert.True(src.isPlaying);
        sm.Stop(src);
        // Stop(src) clears the clip as well as halting playback.
        Assert.Null(src.clip);
        sm.SetEffectVolume(1);
        World.Lua("local sm, src = ... sm:Play('snd/ClickA', src)", sm, src);
        // Checked straight after the call: the source already reports playing while its clip is
        // still null and loop is off.
        Assert.True(src.isPlaying && src.clip == null && !src.loop);
        sm.Stop(src);
        // PlayAudioSound sets the clip at once, as checked with no wait.
        sm.PlayAudioSound("snd/ClickA", src);
        Assert.True(src.isPlaying && src.clip.name == "ClickA");
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void TheSoundEffectFlagSilencesAllButBackgroundMusic()
    {
        var go = new GameObject("SoundSource");
        var src = go.AddComponent<AudioSource>();
        // With the effect flag off, effect, UI, battle, guide and source plays all stay silent.
        PlayerPrefs.SetInt("HFramework_SoundEffect", 0);
        PlayerPrefs.SetInt("HFramework_BackSound", 0);
        World.Lua(@"local sm, src = ... sm:PlaySoundEffect('snd/ClickA') sm:PlayUISound('snd/ClickA') sm:playBattleSound('snd/ClickA')
            sm:PlayGuideSound('snd/GuideA') sm:Play('snd/ClickA', src) sm:PlayAudioSound('snd/ClickA', src)", sm, src);
        // Runs the full 300 frames, giving any load-then-play time to start before the checks.
        Until(() => false);
        Assert.False(ui.isPlaying || guide.isPlaying || src.isPlaying);
        Assert.False(sm.CanPlaySoundEffect() || sm.CanPlayBackSound());
        PlayerPrefs.SetInt("HFramework_SoundEffect", 1);
        // The flag is read on each call, so the change shows at once.
        Assert.True(sm.CanPlaySoundEffect());
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void AMissingOrUnregisteredSoundPlaysNothing()
    {
        // MissA is registered but has no bundle; snd/Unknown is not registered at all.
        sm.PlaySoundEffect("snd/MissA");
        sm.PlayUISound("snd/Unknown");
        // The case-insensitive Add returns the existing MissA entry, whose load state can then be
        // polled.
        var miss = (SoundInfoBase)World.Lua("local sm = ... return sm:Add(SoundInfoBase.New('snd/missa', 0))", sm)[0];
        // The entry still reaches Ready when nothing was found, leaving clip null.
        Until(() => miss.isInit == SoundInfoBase.SoundState.Ready);
        Assert.Null(miss.clip);
        Assert.False(ui.isPlaying);
    }

    [Theory]
    [InlineData(11, "")]
    [InlineData(12, "one loaded before")]
    [InlineData(13, "disposed before")]
    public void GroupLoadCountsProgressUntilEveryMemberIsIn(int group, string before)
    {
        // Each case uses its own group number and bundles, so loads left over from one case cannot
        // satisfy another.
        string a = "snd/GroupA" + group, b = "snd/GroupB" + group;
        var infos = World.Lua("local sm, a, b, g = ... return sm:Add(SoundInfoBase.New(a, g)), sm:Add(SoundInfoBase.New(b, g))", sm, a, b, group);
        // The public load counters are zeroed so that counts from earlier tests are not included.
        sm.totalLoad = sm.curLoad = 0;
        // Case 12 loads member A by playing it, so the group load starts with one member already
        // in.
        if (before == "one loaded before") { sm.PlaySoundEffect(a); Until(() => ui.isPlaying); }
        // Case 13 loads the whole group and then disposes it, so the next load starts again from
        // unloaded clips.
        if (before == "disposed before") { sm.LoadSoundByGroup(group); Until(() => sm.totalLoad == 0); sm.DisposeSoundByGroup(group); }
        World.Lua("local sm, g = ... sm:LoadSoundByGroup(g)", sm, group);
        // Right after the call, totalLoad is 2 while loading or 0 if already done. Even in case 12
        // it is never 1, so the count covers every member.
        Assert.True(sm.totalLoad == 2 || sm.totalLoad == 0);
        Until(() => sm.totalLoad == 0);
        Assert.Equal(0f, sm.curLoad);
        Assert.All(infos, i => Assert.NotNull(((SoundInfoBase)i).clip));
        // Stops the click that case 12 left playing.
        sm.StopUI();
    }
}
