/*
 * Checks UI sounds, layered sound effects and their repeats, rig and footstep sounds, sources
 * driven by their object or by curves, layered music stems and ambience mixer snapshots.
 * Components that are not in the scenes are built with Make, which sets private fields by name
 * before the object wakes. Clips are created under the given name so the assertions can read
 * clip.name, and UISoundManager's private sources are read with Scenes.Get. Scheduled starts are
 * compared with AudioSettings.dspTime through each source's startTime.
 */
using System.Linq;
using Obdeto;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class SoundTests : GameTest
{
    /// <summary>
    /// The master volume of 0.5 halves each layer's volume range, so 0.4 to 0.6 becomes 0.2 to 0.3.
    /// </summary>
    static SoundEffectPreset Preset(bool waitIfPlaying, params SoundEffectPreset.SoundLayer[] layers)
    {
        var preset = ScriptableObject.CreateInstance<SoundEffectPreset>();
        preset.layers = layers;
        preset.waitIfPlaying = waitIfPlaying;
        preset.masterVolume = 0.5f;
        return preset;
    }

    static SoundEffectPreset.SoundLayer Layer(string clip) => new SoundEffectPreset.SoundLayer
    {
        clips = new[] { Clip(clip) }, minVolume = 0.4f, maxVolume = 0.6f, minPitch = 0.8f, maxPitch = 0.9f, minDelay = 0.1f, maxDelay = 0.2f
    };

    [Fact]
    public void UISoundsPlayTheirClipsAtTheirVolumes()
    {
        Program.Start(true);
        var manager = UISoundManager.instance;
        var common = (AudioSource)Scenes.Get(manager, "commonUISource");
        var slider = (AudioSource)Scenes.Get(manager, "sliderAndScrollSource");
        var ui = Make<UISound>();
        // Asserts the common source plays the given clip at the given volume, then stops it so the
        // next check starts from silence.
        void Heard(string clip, float volume)
        {
            Assert.True(common.isPlaying);
            Assert.Equal((clip, volume), (common.clip.name, common.volume));
            common.Stop();
        }
        ui.PlayButtonClickSound();
        Heard("click", 0.8f);
        ui.PlayOpenMenuSound();
        Heard("open", 0.7f);
        ui.PlayCloseMenuSound();
        Heard("close", 0.6f);
        manager.PlayTabletOpenSound();
        Heard("open", 0.7f);
        // A second tablet open with no close between plays nothing, and the same holds for close,
        // so tablet sounds only play on a change of state.
        manager.PlayTabletOpenSound();
        Assert.False(common.isPlaying);
        manager.PlayTabletCloseSound();
        Heard("close", 0.6f);
        manager.PlayTabletCloseSound();
        Assert.False(common.isPlaying);

        manager.hovering = true;
        ui.PlayButtonHoverSound();
        Heard("hover", 0.4f);
        // Hover sounds once per hovering stretch: a second hover while still hovering is silent,
        // and clearing the flag lets the next one play.
        ui.PlayButtonHoverSound();
        Assert.False(common.isPlaying);
        manager.hovering = false;
        ui.PlayButtonHoverSound();
        manager.hovering = true;
        ui.PlayButtonHoverSound();
        Heard("hover", 0.4f);

        var bar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
        var move = bar.gameObject.AddComponent<Slider>();
        (move.minValue, move.maxValue, move.value) = (1, 3, 2.5f);
        // The slider at 2.5 within 1 to 3 sits at 0.75 of its range; this case and the scrollbar
        // at 0.5 both fit a pitch of 0.8 + 0.4v and a volume of (0.5 + 0.5v) × 0.5, giving 1.1 and
        // 0.4375, then 1 and 0.375.
        ui.PlaySliderMoveSound(move);
        Assert.Equal(("slider", 1.1f, 0.875f * 0.5f), (slider.clip.name, slider.pitch, slider.volume));
        slider.Stop();
        bar.value = 0.5f;
        ui.PlayScrollbarMoveSound(bar);
        Assert.Equal((1f, 0.75f * 0.5f), (slider.pitch, slider.volume));
        slider.Stop();
        // A move from 0.5 to 0.52 is too small to sound again, while a move to 0.6 plays.
        bar.value = 0.52f;
        ui.PlayScrollbarMoveSound(bar);
        Assert.False(slider.isPlaying);
        bar.value = 0.6f;
        ui.PlayScrollbarMoveSound(bar);
        Assert.True(slider.isPlaying);

        // The radio toggle alternates the open and close sounds, and the meter toggle starts with
        // open.
        ui.PlayToggleRadioSound();
        Heard("open", 0.7f);
        ui.PlayToggleRadioSound();
        Heard("close", 0.6f);
        ui.PlayToggleMeterSound();
        Heard("open", 0.7f);
    }

    [Fact]
    public void SoundEffectPlaysEachLayerWithinItsRangesAndRepeats()
    {
        Program.Start(true);
        var effect = Make<SoundEffect>("preset", Preset(true, Layer("a"), Layer("b")));
        AudioSource[] sources = effect.GetComponents<AudioSource>();
        // The effect holds one AudioSource per layer, in layer order.
        Assert.Equal(2, sources.Length);
        double now = AudioSettings.dspTime;
        effect.PlaySoundEffect();
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(i == 0 ? "a" : "b", sources[i].clip.name);
            Assert.InRange(sources[i].volume, 0.2f, 0.3f);
            Assert.InRange(sources[i].pitch, 0.8f, 0.9f);
            // Each layer is scheduled 0.1 to 0.2 seconds from now, following its delay range.
            Assert.InRange(sources[i].startTime, now + 0.1, now + 0.2);
        }
        double started = sources[0].startTime;
        PlayerLoop.Step();
        // With waitIfPlaying set, playing again while the effect is still sounding leaves the
        // first start time unchanged.
        effect.PlaySoundEffect();
        Assert.Equal(started, sources[0].startTime);

        // With no randomization the repeat fires one second after it starts and then every second,
        // so 1.1 seconds of frames give one replay.
        var repeat = Make<RepeatSound>("initialInterval", 1f, "repeatInterval", 1f, "maxIntervalRandomization", 0f);
        repeat.ToggleRepeat(true, effect);
        PlayerLoop.Run(1.1f);
        Assert.True(sources[0].startTime > started);
        started = sources[0].startTime;
        PlayerLoop.Run(1f);
        Assert.True(sources[0].startTime > started);
        // Once the repeat is off, two seconds pass with no new start.
        repeat.ToggleRepeat(false);
        started = sources[0].startTime;
        PlayerLoop.Run(2f);
        Assert.Equal(started, sources[0].startTime);
        // Passing a three-layer preset grows the sources to three, and with waitIfPlaying false
        // the new layer plays.
        effect.PlaySoundEffect(Preset(false, Layer("a"), Layer("b"), Layer("c")));
        sources = effect.GetComponents<AudioSource>();
        Assert.Equal("c", sources[2].clip.name);
        Assert.True(sources[2].isPlaying);

        AudioSource[] group = Enumerable.Range(0, 3).Select(i => new GameObject("Source" + i).AddComponent<AudioSource>()).ToArray();
        // Of the three grouped sources only one stays active, playing the given clip within the
        // volume range.
        Make<RandomizeSoundInGroup>("groupedSources", group, "clips", new[] { Clip("x") }, "minVolume", 0.2f, "maxVolume", 0.3f, "minPitch", 1f, "maxPitch", 1.2f);
        AudioSource chosen = group.Single(s => s.gameObject.activeSelf);
        Assert.True(chosen.isPlaying && chosen.clip.name == "x");
        Assert.InRange(chosen.volume, 0.2f, 0.3f);
    }

    [Fact]
    public void RigSoundsPlayForTheirEvents()
    {
        Load("Drifting");
        PlayerLoop.Step();
        AudioSource Source(string name) => Find(name).GetComponent<AudioSource>();
        double now = AudioSettings.dspTime;
        // The start location's sound plays right away and the end location's about 0.2 to 0.4
        // seconds later, while an unrelated location stays silent.
        The<TeleportSound>().PlayTeleportSound(TeleportLocationSound.outsideDirt, TeleportLocationSound.cabinSeat);
        PlayerLoop.Run(0.1f);
        Assert.InRange(Source("OutsideDirt").startTime, now, now + 0.2);
        Assert.False(Source("CabinSeat").isPlaying);
        PlayerLoop.Run(0.2f);
        Assert.InRange(Source("CabinSeat").startTime, now + 0.2, now + 0.4);
        Assert.False(Source("LadderAndDeck").isPlaying);

        var animation = The<AnimationSoundEvent>();
        // Only the second call for event 0 makes the animation source play.
        animation.PlaySoundFromAnimation(0);
        Assert.False(Source("AnimationSound").isPlaying);
        animation.PlaySoundFromAnimation(0);
        Assert.True(Source("AnimationSound").isPlaying);

        var pedal = The<BrakePedalSound>();
        pedal.PlayBrakeSound(true);
        // Pressing the brake picks a clip whose name begins with brakeOn, a pitch from 0.9 to 1
        // and a start 0.1 seconds ahead; releasing it uses brakeOff.
        Assert.StartsWith("brakeOn", Source("BrakePedal").clip.name);
        Assert.InRange(Source("BrakePedal").pitch, 0.9f, 1f);
        Assert.Equal(AudioSettings.dspTime + 0.1, Source("BrakePedal").startTime, 3);
        pedal.PlayBrakeSound(false);
        Assert.Equal("brakeOff", Source("BrakePedal").clip.name);

        Load("Mining", false);
        PlayerLoop.Step();
        var steps = The<MovementSound>();
        // An argument of 1 plays no step while 4 plays the left foot; an immediate second call
        // does not reach the right foot, which plays only after half a second.
        steps.StartCoroutine(steps.PlayFootstep(1f));
        Assert.False(Source("LeftFoot").isPlaying);
        steps.StartCoroutine(steps.PlayFootstep(4f));
        steps.StartCoroutine(steps.PlayFootstep(4f));
        Assert.True(Source("LeftFoot").isPlaying);
        Assert.False(Source("RightFoot").isPlaying);
        PlayerLoop.Run(0.5f);
        steps.StartCoroutine(steps.PlayFootstep(4f));
        Assert.True(Source("RightFoot").isPlaying);
    }

    [Fact]
    public void SourcesFollowTheirObjectAndTheirCurves()
    {
        Program.Start(true);
        var go = new GameObject("Ambience");
        go.SetActive(false);
        go.AddComponent<AudioSource>().clip = Clip("drip", 60);
        go.AddComponent<ToggleSoundByEnabled>();
        // The source starts when its object is activated and stops when the object is deactivated.
        go.SetActive(true);
        Assert.True(go.GetComponent<AudioSource>().isPlaying);
        go.SetActive(false);
        Assert.False(go.GetComponent<AudioSource>().isPlaying);

        AudioSource a = new GameObject("A").AddComponent<AudioSource>(), b = new GameObject("B").AddComponent<AudioSource>();
        var fader = Make<CrossfadeSound>();
        fader.crossfaders = new[]
        {
            new CrossfadeSound.Crossfader { faderType = CrossfadeSound.FaderType.volume, curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)), source = a },
            new CrossfadeSound.Crossfader { faderType = CrossfadeSound.FaderType.pitch, curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2)), source = b },
        };
        // At a controller value of 0.25 the next frame sets each source from its curve: volume
        // 0.75 for a, pitch 1.25 for b.
        fader.faderControllerValue = 0.25f;
        PlayerLoop.Step();
        Assert.Equal((0.75f, 1.25f), (a.volume, b.pitch));
    }

    [Fact]
    public void MusicStemsLoopAtTheirNodesProgressAndFadeWithTheIntensity()
    {
        Program.Start(true);
        MusicManager music = MusicManager.instance;
        AudioSource[] Sources(string stem) => Find(stem).GetComponents<AudioSource>();
        // At progress 0 only Stem00 plays; its two sources take turns, the second starting 4
        // seconds after the first and the first again at 8.
        Assert.True(Find<MusicStem>("Stem00").playing && !Find<MusicStem>("Stem10").playing);
        double first = Sources("Stem00")[0].startTime;
        PlayerLoop.Run(4f);
        Assert.Equal(first + 4, Sources("Stem00")[1].startTime, 3);
        PlayerLoop.Run(4f);
        Assert.Equal(first + 8, Sources("Stem00")[0].startTime, 3);
        // Stem00 is at 0.8 and Stem01 is silent, and SetIntensity(2) swaps them within two
        // seconds.
        Assert.Equal(0.8f, Sources("Stem00")[0].volume, 3);
        Assert.Equal(0f, Sources("Stem01")[0].volume, 3);
        music.SetIntensity(2);
        PlayerLoop.Run(2f);
        Assert.Equal(0f, Sources("Stem00")[0].volume, 3);
        Assert.Equal(0.8f, Sources("Stem01")[0].volume, 3);

        // With triggerWhenEnabled set, the trigger raises progress to 1 after its 0.5-second
        // delay, checked on either side at 0.4 and 0.6 seconds.
        Make<MusicProgressTrigger>("newProgress", 1, "delay", 0.5f, "triggerWhenEnabled", true);
        PlayerLoop.Run(0.4f);
        Assert.Equal(0, music.progress);
        PlayerLoop.Run(0.2f);
        Assert.Equal(1, music.progress);
        // Progress 1 starts Stem10 and Stem11 at the same time, later than 8; eight seconds on,
        // Stem10 has stopped and its second source was never scheduled.
        double once = Sources("Stem10")[0].startTime;
        Assert.True(once > 8);
        Assert.Equal(once, Sources("Stem11")[0].startTime);
        PlayerLoop.Run(8f);
        Assert.False(Find<MusicStem>("Stem10").playing);
        Assert.Equal(0, Sources("Stem10")[1].startTime);
        Assert.Equal(once, Sources("Stem10")[0].startTime);
        Assert.Equal(0f, Sources("Stem01")[0].volume, 3);
        // Leaving progress 1 and coming back does not reschedule Stem11.
        music.SetProgress(0);
        music.SetProgress(1);
        PlayerLoop.Run(1f);
        Assert.Equal(once, Sources("Stem11")[0].startTime);

        music.PlayScoreStinger(0);
        Assert.True(Find("Stinger0").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AmbienceStartsInTheLobbyAndMovesToItsScenesSnapshot()
    {
        Load("Drifting");
        PlayerLoop.Step();
        var transition = The<SnapshotTransition>();
        // The mixer is taken from the private lobby snapshot, and the Drifting scene starts in
        // LobbyRoom.
        AudioMixer mixer = ((AudioMixerSnapshot)Scenes.Get(transition, "lobbyRoomSnapshot")).audioMixer;
        Assert.Equal("LobbyRoom", mixer.currentSnapshot.name);
        // Activating CabinAmbience switches the mixer to TruckCabin at once, and
        // SetAmbienceSnapshot with outside chooses Outdoor.
        Find("CabinAmbience").SetActive(true);
        Assert.Equal("TruckCabin", mixer.currentSnapshot.name);
        transition.SetAmbienceSnapshot(AmbienceType.outside);
        Assert.Equal("Outdoor", mixer.currentSnapshot.name);
    }
}
