/*
 * Central audio control for a scene, reached through the static instance set in Awake. Two global
 * flags in MyAudioSettings gate everything: background decides whether the awakeAudioSources play
 * or pause, and soundEffects gates the plane and fly sources and every one-shot clip. Awake loads
 * the background flag from PlayerPrefs, and Start defers startDelay by 0.1 s. startDelay then
 * applies both flags to the three source arrays and sets the global listener volume to 1. The
 * named Play methods each fire a one-shot clip at the camera position through
 * AudioSource.PlayClipAtPoint, and UpdateValuesFromPrefs reloads both flags without applying them.
 */
using System;
using UnityEngine;
public class PlaySound : MonoBehaviour
{
    /// <summary>
    /// Sources treated as background music: BgMusicCheck plays or pauses them and PauseBgMusic
    /// pauses them; null slots are skipped.
    /// </summary>
    public AudioSource[] awakeAudioSources;
    /// <summary>
    /// Sources governed by the sound-effects flag in PlaneSoundCheck; flySound_Pause also pauses
    /// them.
    /// </summary>
    public AudioSource[] PlaneAudioSources;
    /// <summary>
    /// Sources governed by the sound-effects flag in flySoundCheck and paused by flySound_Pause.
    /// </summary>
    public AudioSource[] FlyAudioSources;
    /// <summary>
    /// Position at which the named one-shot clips are spawned; while it is unassigned, every named
    /// Play method does nothing.
    /// </summary>
    public Transform main_camera;
    public AudioClip buttonClickSound;
    public AudioClip typing_Sound;
    public AudioClip explosionSound;
    public AudioClip splashSound;
    public AudioClip collectSound;
    public AudioClip star_Sound;
    public AudioClip landing_in;
    public AudioClip landing_out;
    public AudioClip LandedSuccessfully;
    public AudioClip mission_complete;
    public AudioClip mission_failed;
    public AudioClip follow_route_line;
    public AudioClip out_of_route;
    public AudioClip pass_through_squares;
    public AudioClip slow_speed_down;
    public AudioClip increase_speed;
    public AudioClip Welldone;
    public AudioClip brake;
    public AudioClip lovely_seaside;
    public AudioClip dont_worry;
    public AudioClip oh_my_gosh;
    public AudioClip the_engine_is_almost_to_blow;
    /// <summary>
    /// Holds the last PlaySound to run Awake; other components such as ScrollRectSnap call through
    /// it, so it is null until one has awoken.
    /// </summary>
    public static PlaySound instance;
    void Awake ()
    {
        instance = this;
        // Only the background flag is loaded here; the sound-effects flag keeps whatever
        // MyAudioSettings already holds until UpdateValuesFromPrefs runs.
        if (PlayerPrefs.HasKey ("BackgroundSound")) {
            MyAudioSettings.background = PlayerPrefs.GetInt ("BackgroundSound");
        }
    }

    void Start ()
    {
        // Invoke uses scaled time, so while Time.timeScale is 0 startDelay does not fire and the
        // flags are not applied to the sources.
        Invoke ("startDelay", 0.1f);
    }

    void startDelay ()
    {

        BgMusicCheck ();
        PlaneSoundCheck ();
        flySoundCheck ();
        // Sets the global master volume for all sources, separate from the per-clip volumes used
        // below.
        AudioListener.volume = 1;
    }

    /// <summary>
    /// With loop set, it calls Play on the source, which uses the source's own clip and volume and
    /// ignores the clip and volume arguments. Otherwise it plays the given clip once, falling back
    /// to the source's own clip; with neither, nothing plays. Nothing plays at all unless
    /// soundEffects is 1.
    /// </summary>
    public static void PlayEffect (AudioSource audioSrc, AudioClip clip = null, float volume = 1f, bool loop = false)
    {
        if (MyAudioSettings.soundEffects == 1) {
            if (loop) {
                audioSrc.Play ();
            } else if (clip) {
                audioSrc.PlayOneShot (clip, volume);
            } else if (audioSrc.clip) {
                audioSrc.PlayOneShot (audioSrc.clip, volume);
            }
        }
    }

    /// <summary>
    /// Behaves exactly like PlayEffect, to which it forwards every argument.
    /// </summary>
    public static void PlayOneShot (AudioSource audioSrc, AudioClip clip = null, float volume = 1f, bool loop = false)
    {
        PlayEffect (audioSrc, clip, volume, loop);
    }

    /// <summary>
    /// Unlike the named Play methods, the caller picks the position and volume; a missing clip is
    /// skipped.
    /// </summary>
    public void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1.0f)
    {
        if (MyAudioSettings.soundEffects == 1 && clip) {
            AudioSource.PlayClipAtPoint (clip, position, volume);
        }
    }

    public void BgMusicCheck ()
    {

        // Each non-null entry is played when the flag is 1 and paused for any other value, so 0
        // and unexpected values both silence the music.
        if (MyAudioSettings.background == 1) {
            for (int i = 0; i < awakeAudioSources.Length; i++) {
                if (awakeAudioSources [i]) {
                    awakeAudioSources [i].Play ();
                }
            }
        } else {
            for (int i = 0; i < awakeAudioSources.Length; i++) {
                if (awakeAudioSources [i]) {
                    awakeAudioSources [i].Pause ();
                }
            }
        }
    }

    public void PlaneSoundCheck ()
    {

        // Same play-or-pause rule as BgMusicCheck, but keyed on the sound-effects flag.
        if (MyAudioSettings.soundEffects == 1) {
            for (int i = 0; i < PlaneAudioSources.Length; i++) {
                if (PlaneAudioSources [i]) {
                    PlaneAudioSources [i].Play ();
                }
            }
        } else {
            for (int i = 0; i < PlaneAudioSources.Length; i++) {
                if (PlaneAudioSources [i]) {
                    PlaneAudioSources [i].Pause ();
                }
            }
        }
    }


    public void flySoundCheck ()
    {

        // Identical to PlaneSoundCheck, applied to the fly sources.
        if (MyAudioSettings.soundEffects == 1) {
            for (int i = 0; i < FlyAudioSources.Length; i++) {
                if (FlyAudioSources [i]) {
                    FlyAudioSources [i].Play ();
                }
            }
        } else {
            for (int i = 0; i < FlyAudioSources.Length; i++) {
                if (FlyAudioSources [i]) {
                    FlyAudioSources [i].Pause ();
                }
            }
        }
    }

    /// <summary>
    /// Pauses both the fly and plane sources regardless of the settings; a later flySoundCheck and
    /// PlaneSoundCheck plays them again if effects are on.
    /// </summary>
    public void flySound_Pause ()
    {
        for (int i = 0; i < FlyAudioSources.Length; i++) {

            if (FlyAudioSources [i]) {
                FlyAudioSources [i].Pause ();
            }

        }
        for (int i = 0; i < PlaneAudioSources.Length; i++) {
            if (PlaneAudioSources [i]) {
                PlaneAudioSources [i].Pause ();
            }

        }
    }

    /// <summary>
    /// Pauses the background sources regardless of the flag; BgMusicCheck plays them again when
    /// background is 1.
    /// </summary>
    public void PauseBgMusic ()
    {
        for (int i = 0; i < awakeAudioSources.Length; i++) {
            if (awakeAudioSources [i]) {
                awakeAudioSources [i].Pause ();
            }
        }

    }

    /// <summary>
    /// Each named Play method below follows this pattern: it needs its clip and main_camera
    /// assigned and plays the clip once at the camera. The volume passed is the soundEffects int,
    /// which the check has just required to be 1, so these play at 1.0; PlayBrakeSound and
    /// play_Typing_Sound1 use their own volumes instead.
    /// </summary>
    public void PlayButtonSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && buttonClickSound && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (buttonClickSound, main_camera.position, MyAudioSettings.soundEffects);
        }
    }

    public void PlayCrashSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && explosionSound && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (explosionSound, main_camera.position, MyAudioSettings.soundEffects);
        }
    }

    public void PlaysplashSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && splashSound && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (splashSound, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayCollectSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && collectSound && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (collectSound, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayStarSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && star_Sound && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (star_Sound, main_camera.position, MyAudioSettings.soundEffects);
        }
    }

    public void PlayWelldoneSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && Welldone && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (Welldone, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayFailedSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && mission_failed && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (mission_failed, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayCompleteSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && mission_complete && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (mission_complete, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayGearInSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && landing_in && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (landing_in, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayGearOutSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && landing_out && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (landing_out, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayFollowRouteSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && follow_route_line && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (follow_route_line, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayOutOfRouteSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && out_of_route && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (out_of_route, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayPassThroughSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && pass_through_squares && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (pass_through_squares, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayIncreaseSpeedSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && increase_speed && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (increase_speed, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayLandedSuccessfullySound ()
    {
        if (MyAudioSettings.soundEffects == 1 && LandedSuccessfully && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (LandedSuccessfully, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlaySlowSpeedSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && slow_speed_down && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (slow_speed_down, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayBrakeSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && brake && main_camera) { // Only call method if we're not muted
            // Fixed at 0.7 instead of the flag value, so the brake plays quieter than the other
            // named clips.
            AudioSource.PlayClipAtPoint (brake, main_camera.position, 0.7f);
        }
    }
    public void PlayLovely_seaside_Sound ()
    {
        if (MyAudioSettings.soundEffects == 1 && lovely_seaside && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (lovely_seaside, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayDont_WorrySound ()
    {
        if (MyAudioSettings.soundEffects == 1 && dont_worry && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (dont_worry, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayO_myGoshSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && oh_my_gosh && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (oh_my_gosh, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void PlayThe_Engine_blownSound ()
    {
        if (MyAudioSettings.soundEffects == 1 && the_engine_is_almost_to_blow && main_camera) { // Only call method if we're not muted
            AudioSource.PlayClipAtPoint (the_engine_is_almost_to_blow, main_camera.position, MyAudioSettings.soundEffects);
        }
    }
    public void play_Typing_Sound1 ()
    {
        if (MyAudioSettings.soundEffects == 1 && typing_Sound && main_camera) { // Only call method if we're not muted
            // Random.Range with floats picks a fresh volume between 0.2 and 0.3 on each call, so
            // repeated keystrokes vary slightly in loudness.
            AudioSource.PlayClipAtPoint (typing_Sound, main_camera.position, UnityEngine.Random.Range (0.2f, 0.3f));
        }
    }

    /// <summary>
    /// A key absent from PlayerPrefs leaves its flag untouched. No source is played or paused here;
    /// BgMusicCheck, PlaneSoundCheck and flySoundCheck apply the new values.
    /// </summary>
    public void UpdateValuesFromPrefs ()
    {
        if (PlayerPrefs.HasKey ("BackgroundSound")) {
            MyAudioSettings.background = PlayerPrefs.GetInt ("BackgroundSound");
        }
        if (PlayerPrefs.HasKey ("SFX")) {
            MyAudioSettings.soundEffects = PlayerPrefs.GetInt ("SFX");
        }
    }

}
