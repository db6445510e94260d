/*
 * Sets up AudioSources for battle heroes, brigades and particle effects, routing each to a mixer
 * group. Each method reuses an existing source if there is one; otherwise it instantiates the
 * hero_sound_source prefab under a given transform. Heroes go to the left or right group depending
 * on their team, brigades always go to the left group, and particles go to the particle group.
 */
using UnityEngine;
using UnityEngine.Audio;

public class HeroesBattleSounds : MonoBehaviour
{
    public GameObject hero_sound_source;
    public AudioMixerGroup mixer_group_l;
    public AudioMixerGroup mixer_group_r;
    public AudioMixerGroup mixer_group_p;

    public void initAudioSourceHero(AnimationControllerBase acb)
    {
        // Searches the controller's own hierarchy, so a source added on an earlier call is found
        // again and not duplicated.
        AudioSource audio_source = acb.transform.GetComponentInChildren<AudioSource>();
        if(audio_source == null)
        {
            audio_source = addAudioSource(acb.getParticleRootTarget);
        }
        audio_source.outputAudioMixerGroup = BattleModel.isInViewerTeam(acb.curBattleUnit.teamIdx) ? mixer_group_l : mixer_group_r;
        // Volume falls off between 2.5 and 13 units from the hero.
        audio_source.minDistance = 2.5f;
        audio_source.maxDistance = 13f;
        acb.audio_source = audio_source;
    }

    public void initAudioSourceHero(BrigadeAnimController acb)
    {
        AudioSource audio_source = acb.transform.GetComponentInChildren<AudioSource>();
        if(audio_source == null)
        {
            audio_source = addAudioSource(acb.getParticleRootTarget);
        }
        audio_source.outputAudioMixerGroup = mixer_group_l;
        // With distances of 1100 to 1200, the brigade stays at full volume at any normal battle
        // distance.
        audio_source.minDistance = 1100f;
        audio_source.maxDistance = 1200f;
        acb.audio_source = audio_source;
    }

    public void initAudioSourceParticle(EffectSettings effect_settings)
    {
        // Uses the source stored on the effect rather than searching children.
        AudioSource audio_source = effect_settings.audio_source;
        if(audio_source == null)
        {
            audio_source = addAudioSource(effect_settings.transform);
        }
        audio_source.outputAudioMixerGroup = mixer_group_p;
        effect_settings.audio_source = audio_source;
    }

    private AudioSource addAudioSource(Transform parent)
    {
        var go = Instantiate<GameObject>(hero_sound_source);
        // With worldPositionStays false, the prefab keeps its local offset relative to the parent.
        go.transform.SetParent(parent, false);
        // The prefab must carry an AudioSource; otherwise this returns null and the callers'
        // assignments throw.
        return go.GetComponent<AudioSource>();
    }
}
