/*
 * Registers named sounds, loads their AudioClips on demand through AssetManager, and plays them on
 * three AudioSources this component owns (background, guide, UI) or on a source the caller passes.
 * Entries are stored under their lower-cased name in sounds, and also in groups when their group
 * is nonzero, so a whole group can be preloaded or released together. Most play methods look up
 * the entry and behave in one of three ways: if it is NotLoad, they start Load and replay from its
 * finish callback; if it is Loading, they return; otherwise they play the cached clip or load one
 * directly. Entries with UseAndroidSDK == 1 get no Unity playback. Start must run before the
 * volume and play methods, because it creates the sources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    public class SoundManager : Manager
    {
        static AndroidJavaObject soundObj;
        
        /// <summary>
        /// Keys come from SoundInfoBase, which lower-cases names, and Get lower-cases its lookup
        /// key, so lookups ignore case.
        /// </summary>
        Dictionary<string, SoundInfoBase> sounds = new Dictionary<string,SoundInfoBase>();

        Dictionary<int, SoundInfoBase> soundsById = new Dictionary<int, SoundInfoBase>();
        Dictionary<int, List<SoundInfoBase>> groups = new Dictionary<int, List<SoundInfoBase>>();

        AudioSource BGaudio;
        AudioSource Guideaudio;
        AudioSource UIaudio;

        List<SoundInfoBase> PlayingLoopSound = new List<SoundInfoBase>();
        /// <summary>
        /// Used as the volume for effect one-shots and for caller-supplied sources.
        /// </summary>
        public float effectVolume = 1f;
        int currBgMusic = -1;
        int uihandle = -1;

        /// <summary>
        /// Progress counters for LoadSoundByGroup; CheckFinish resets both to 0 when they become
        /// equal.
        /// </summary>
        public float totalLoad = 0;
        public float curLoad = 0;

        /// <summary>
        /// Any value below 0.00001, including a negative one, becomes 0.00001, so the volume is
        /// never zero.
        /// </summary>
        public void SetBGVolume(float v){
            if(v < 0.00001){
                v = 0.00001f;
            }
            BGaudio.volume = v;
        }

        public void SetEffectVolume(float v){
            if(v < 0.00001){
				v = 0.00001f;
			}
            effectVolume = v;
        }

        public void SetGuideVolume(float v){
            if(v < 0.00001){
				v = 0.00001f;
			}
            Guideaudio.volume = v;
        }

        /// <summary>
        /// An existing AudioSource on the object is reused for background music; guide and UI
        /// sources are always added. Because the three are separate, stopping one leaves the others
        /// playing.
        /// </summary>
        void Start()
        {
            BGaudio = GetComponent<AudioSource>();
            if (BGaudio == null)
            {
                BGaudio = gameObject.AddComponent<AudioSource>();
            }
            if (Guideaudio == null)
            {
                Guideaudio = gameObject.AddComponent<AudioSource>();
            }

            if (UIaudio == null)
            {
                UIaudio = gameObject.AddComponent<AudioSource>();
            }
            SetBGVolume(1);
        }

        public string GetSoundPath(string path, LoadSource source)
        {
            return LoadManager.GetFullPath(path, source);

        }

        /// <summary>
        /// The first registration for a name wins; if the name already exists, the caller's
        /// reference is replaced with the stored entry, so every caller shares one instance and its
        /// clip. Group 0 means the entry joins no group.
        /// </summary>
        public void Add(ref SoundInfoBase value)
        {
            if (value == null) return;
            SoundInfoBase sound = null;
            if(!sounds.TryGetValue(value.soundName, out sound))
            {
                if(value.grounp != 0)
                AddInGroup(value);
                sounds.Add(value.soundName,value);
            }
            else
            {
                value = sound;
            }
        }

        /// <summary>
        /// For UseAndroidSDK entries nothing happens: the state stays NotLoad and onFinish is never
        /// called. Otherwise onFinish is appended to FinishCallBack, so several waiters all run
        /// when the clip arrives.
        /// </summary>
        public void Load(SoundInfoBase value, Action onFinish)
        {
            if (value.UseAndroidSDK == 1)
            {
            }
            else
            {
                value.isInit = SoundInfoBase.SoundState.Loading;
                value.FinishCallBack += onFinish;
                AssetManager.LoadAsync<AudioClip>(value.soundName, string.Empty, (audio) => {
                    // The state becomes Ready even when loading fails, leaving a null clip; later
                    // play calls then take their own LoadAsync path instead of Load.
                    value.isInit = SoundInfoBase.SoundState.Ready;
                    if (audio != null)
                    {
                        value.clip = audio;
                    }
                    else
                    {
                        Debug.LogError("加载文件:" + value.soundName + " 加载失败!");
                    }
                    if (value.FinishCallBack != null)
                    {
                        value.FinishCallBack();
                    }
                    // The callbacks are cleared after running, so each waiter runs once.
                    value.FinishCallBack = null;
                },0,AssetCache.ShortTime,LoadSource.Auto,LoadPriority.Normal);
            }
        }

        /// <summary>
        /// Registers the entry exactly as Add(ref) does and then calls onFinish immediately; no
        /// clip is loaded here.
        /// </summary>
        public void Add(SoundInfoBase value, LuaFunction onFinish,AssetCache cache)
        {
            if (value == null) return;
            SoundInfoBase sound = null;
            if (!sounds.TryGetValue(value.soundName, out sound))
            {
                if (value.grounp != 0)
                    AddInGroup(value);
                sounds.Add(value.soundName, value);
            }
            else
            {
                value = sound;
            }
            onFinish.Call();
        }

        /// <summary>
        /// The list is created on first use; each entry joins at most once, because Add calls this
        /// only for new names.
        /// </summary>
        private void AddInGroup(SoundInfoBase value)
        {
            List<SoundInfoBase> group = null;
            groups.TryGetValue(value.grounp, out group);
            if(group == null){
                group = new List<SoundInfoBase>();
                groups.Add(value.grounp, group); 
            }
            group.Add(value);
        }

        private SoundInfoBase Get(string key)
        {
            SoundInfoBase sound = null;
            sounds.TryGetValue(key.ToLower(), out sound);
            return sound;
        }

        
        public void LoadAudioCallBack(string jsonStr)
        {
 
        }

        public void CheckSoundInMemory()
        { 
        }

        /// <summary>
        /// PlayerPrefs defaults to 1, so playback is on when the flag has never been set, and any
        /// other stored value turns it off.
        /// </summary>
        public bool CanPlayBackSound(){
            string musicKey = "HFramework_BackSound";
            int flag = PlayerPrefs.GetInt(musicKey, 1);
            return flag == 1;
        }

        /// <summary>
        /// Plays a looping track on the background source; unregistered names are ignored.
        /// </summary>
        public void PlayBacksound(string name)
        {
            SoundInfoBase soundInfo = Get(name);
            if (soundInfo == null) return;


            if (soundInfo.isInit == SoundInfoBase.SoundState.NotLoad)
            {
                Load(soundInfo, () => {
                    PlayBacksound(name);
                });
                return;
            }
            else if (soundInfo.isInit == SoundInfoBase.SoundState.Loading)
            {
                return;
            }

            if (soundInfo.UseAndroidSDK == 1)
            {
            }
            else
            {
                // The current track is stopped only when its clip name differs from the requested
                // name as passed in.
                if (BGaudio.clip != null && name != BGaudio.clip.name)
                {
                    Stop();
                }

                BGaudio.loop = true;

                // A Ready entry with a null clip, after a failed or disposed load, is loaded again
                // here.
                if (soundInfo.clip == null)
                {
                    AssetManager.LoadAsync<AudioClip>(name, string.Empty, (clip) => {
                        Debug.Log(name);
                        Debug.Log(clip);
                        Debug.Log(BGaudio.volume);
                        soundInfo.clip = clip;
                        soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                        BGaudio.clip = clip;
                        BGaudio.Play();
                    },0,AssetCache.ShortTime,LoadSource.Auto,LoadPriority.Normal);
                }
                else
                {
                    BGaudio.clip = soundInfo.clip;
                    BGaudio.Play();
                }
            }
        }

        public bool CanPlaySoundEffect(){
            string flagKey = "HFramework_SoundEffect";
            int flag = PlayerPrefs.GetInt(flagKey, 1);
            return flag == 1;
        }

        /// <summary>
        /// PlayClipAtPoint plays at the given world position, and effectVolume is not applied.
        /// </summary>
        public void Play(AudioClip clip, Vector3 position)
        {
            if(!CanPlaySoundEffect()){
                return;
            }
            AudioSource.PlayClipAtPoint(clip, position);
        }

        /// <summary>
        /// Unregistered names are loaded and played directly without being stored, so they never
        /// get a cached clip. Guide sounds loop until StopGuide.
        /// </summary>
        public void PlayGuideSound(string soundName)
        {
            if(!CanPlaySoundEffect()){
                return;
            }

            SoundInfoBase soundInfo = Get(soundName);
            if (soundInfo == null)
            {
                AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                  
                    Guideaudio.loop = true;
                    Guideaudio.clip = clip;
                    Guideaudio.Play();
                   
                }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
                return;
            }

           
            Guideaudio.loop = true;

            if (soundInfo.clip != null)
            {
                Guideaudio.clip = soundInfo.clip;
                Guideaudio.Play();
            }
            else
            {
                AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                    
                    soundInfo.clip = clip;
                    soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                    Guideaudio.clip = soundInfo.clip;
                    Guideaudio.Play();
                    
                }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
            }
        }

        /// <summary>
        /// Plays a one-shot on the UI source scaled by effectVolume; one-shots can overlap. A
        /// request made while the entry is Loading is dropped.
        /// </summary>
        public void PlaySoundEffect(string soundName)
        {
            if (!CanPlaySoundEffect())
            {
                return;
            }

            SoundInfoBase soundInfo = Get(soundName);
            if (soundInfo == null) return;

            if (soundInfo.isInit == SoundInfoBase.SoundState.NotLoad)
            {
                Load(soundInfo, () => {
                    PlaySoundEffect(soundName);
                });
                return;
            }
            else if (soundInfo.isInit == SoundInfoBase.SoundState.Loading)
            {
                return;
            }

            if (soundInfo.UseAndroidSDK == 1)
            {
            }
            else
            {
                if (soundInfo.clip != null)
                {
                    UIaudio.PlayOneShot(soundInfo.clip, effectVolume);
                }
                else
                {
                    AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                        soundInfo.clip = clip;
                        soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                        UIaudio.PlayOneShot(soundInfo.clip, effectVolume);
                        
                    }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);

                }
            }
        }

        /// <summary>
        /// Plays one-shots on the guide source at that source's own volume, without effectVolume.
        /// </summary>
        public void playBattleSound(string soundName)
        {
            if (!CanPlaySoundEffect())
            {
                return;
            }

            SoundInfoBase soundInfo = Get(soundName);
            if (soundInfo == null) return;

            if (soundInfo.isInit == SoundInfoBase.SoundState.NotLoad)
            {
                Load(soundInfo, () => {
                    playBattleSound(soundName);
                });
                return;
            }
            else if (soundInfo.isInit == SoundInfoBase.SoundState.Loading)
            {
                return;
            }

            if (soundInfo.UseAndroidSDK == 1)
            {
            }
            else
            {
                if (soundInfo.clip != null)
                {
                    Guideaudio.PlayOneShot(soundInfo.clip);
                    

                }
                else
                {
                    AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                        soundInfo.clip = clip;
                        soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                        Guideaudio.PlayOneShot(soundInfo.clip);

                    }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
                }
            }
        }

        /// <summary>
        /// Sets volume, loop and pitch on the caller's source before playing. A non-looping sound
        /// uses PlayOneShot and leaves the source's clip unchanged; a looping sound replaces the
        /// clip.
        /// </summary>
        public void Play(string soundName, AudioSource targetAudio, bool isloop = false, float speed = 1f,int group = 0)
        {
            if (!CanPlaySoundEffect())
            {
                return;
            }

            SoundInfoBase soundInfo = Get(soundName);
            if (soundInfo == null )return;

            if (soundInfo.isInit == SoundInfoBase.SoundState.NotLoad)
            {
                Load(soundInfo, () => {
                    Play(soundName, targetAudio, isloop, speed, group);
                });
                return;
            }
            else if (soundInfo.isInit == SoundInfoBase.SoundState.Loading)
            {
                return;
            }

            // UseAndroidSDK entries are skipped only when their name lacks "-long".
            if (soundInfo.UseAndroidSDK == 1 && !soundInfo.soundName.Contains("-long"))
            {
            }
            else
            {
                Debug.LogError((targetAudio == null) + "__" + (soundInfo == null) + "___" + (soundInfo.clip != null));
                if (targetAudio == null) return;
                if (soundInfo == null)
                {
                    if (group > 0)
                    {
                        soundInfo = new SoundInfoBase(soundName, group, 2);
                    }
                    Add(ref soundInfo); 
                }
                targetAudio.volume = effectVolume;
                targetAudio.loop = isloop;
                targetAudio.pitch = speed; 
                if (soundInfo.clip != null)
                {
                    Debug.LogError("111:"+soundInfo.soundName);
                    if (!targetAudio.loop)
                    {
                        targetAudio.PlayOneShot(soundInfo.clip);
                    }
                    else
                    {
                        targetAudio.clip = soundInfo.clip;
                        targetAudio.Play();
                    }
                }
                else
                {
                    AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                        soundInfo.clip = clip;
                        soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                        // The source may be destroyed before the load finishes; Unity's null
                        // comparison catches that case.
                        if (targetAudio != null)
                        {
                            Debug.LogError("222:"+soundInfo.soundName);
                            // This reads the source's loop flag at callback time, not the isloop
                            // argument.
                            if (!targetAudio.loop)
                            {
                                targetAudio.PlayOneShot(soundInfo.clip);
                            }
                            else
                            {
                                targetAudio.clip = soundInfo.clip;
                                targetAudio.Play();
                            }
                        }
                    }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
                    
                }
            }
        }

        /// <summary>
        /// Unlike Play, this always assigns the clip and calls Play, even when not looping, so it
        /// replaces whatever the source was playing.
        /// </summary>
        public void PlayAudioSound(string soundName, AudioSource targetAudio, bool isloop = false, float speed = 1f, int group = 0)
        {
            if (!CanPlaySoundEffect())
            {
                return;
            }

            SoundInfoBase soundInfo = Get(soundName);
            if (soundInfo == null) return;

            if (soundInfo.isInit == SoundInfoBase.SoundState.NotLoad)
            {
                Load(soundInfo, () => {
                    PlayAudioSound(soundName, targetAudio, isloop, speed, group);
                });
                return;
            }
            else if (soundInfo.isInit == SoundInfoBase.SoundState.Loading)
            {
                return;
            }

            if (soundInfo.UseAndroidSDK == 1)
            {
                
            }
            else
            {
                if (targetAudio == null) return;
                if (soundInfo == null)
                {
                    if (group > 0)
                    {
                        soundInfo = new SoundInfoBase(soundName, group, 2);
                    }
                    Add(ref soundInfo);
                }
                Debug.LogError("123123 "+soundName+" "+soundInfo+" "+group);
                targetAudio.volume = effectVolume;
                targetAudio.loop = isloop;
                targetAudio.pitch = speed;
                if (soundInfo.clip != null)
                {
                    targetAudio.clip = soundInfo.clip;
                    targetAudio.Play();
                }
                else
                {
                    AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                        soundInfo.clip = clip;
                        soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                        if (targetAudio != null)
                        {
                            targetAudio.clip = clip;
                            targetAudio.Play();
                        }
                    }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);

                }
            }
        }

        /// <summary>
        /// Each stop method also clears the clip, so later name checks in PlayBacksound and
        /// DisposeSoundByGroup see nothing playing.
        /// </summary>
        public void StopGuide()
        {
            Guideaudio.Stop();
            Guideaudio.clip = null;
        }

        public void Stop()
        {
            BGaudio.Stop();
            BGaudio.clip = null;
        }

        public void StopUI()
        {
            UIaudio.Stop();
            UIaudio.clip = null;
        }

        public void Stop(AudioSource targetAudio)
        {
            if (targetAudio != null)
            {
                targetAudio.Stop();
                targetAudio.clip = null;
            }
        }

        public void StopAllPlaying(SoundInfoBase soundBase)
        {

        }

        /// <summary>
        /// Does nothing when no background clip is set.
        /// </summary>
        public void Pause()
        {
            if (BGaudio.clip == null) return;
            BGaudio.Pause();
        }

        public void UnPause()
        {
            if (BGaudio.clip == null) return;
            BGaudio.UnPause();
        }

        public void Pause(AudioSource targetAudio)
        {
            if (targetAudio != null)
            {
                targetAudio.Pause();
            }
        }

        public void UnPause(AudioSource targetAudio)
        {
            if (targetAudio != null)
            {
                targetAudio.UnPause();
            }
        }

        /// <summary>
        /// Adds the group size to totalLoad; cached entries count at once, and the rest count when
        /// their load returns, even if the result is null. For example, a group of 3 with one
        /// cached clip gives curLoad 1 immediately, reaches 3 after two loads, and then both
        /// counters reset to 0.
        /// </summary>
        public void LoadSoundByGroup(int group)
        {
            List<SoundInfoBase> sounds = null;
            if(groups.TryGetValue(group,out sounds))
            {
                totalLoad += sounds.Count;
                for(int i = 0; i < sounds.Count; i++)
                {
                    SoundInfoBase info = sounds[i];
                    if (info.clip == null)
                    {
                        AssetManager.LoadAsync<AudioClip>(info.soundName, string.Empty, (audio) => {
                            info.clip = audio;
                            info.isInit = SoundInfoBase.SoundState.Ready;
                            CheckFinish();
                        }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
                    }
                    else CheckFinish();
                }
            }
        }

        public void CheckFinish()
        {
            curLoad ++;
            if(totalLoad == curLoad)
            {
                totalLoad = 0;
                curLoad = 0;
            }
        }

        /// <summary>
        /// Releases each non-SDK clip in the group and unloads its asset, stopping the background
        /// source first when it plays a clip with the same name. The entries stay registered with
        /// state Ready, so a later play sees a null clip and reloads through LoadAsync.
        /// </summary>
        public void DisposeSoundByGroup(int group)
        {
            List<SoundInfoBase> sounds = null;
            if (groups.TryGetValue(group, out sounds))
            {
                for (int i = 0; i < sounds.Count; i++)
                {
                    if (sounds[i].UseAndroidSDK == 1)
                    {
                        continue;
                    }
                    Debug.Log(sounds[i].soundName + " " + sounds[i].clip);
                    if (sounds[i].clip != null)
                    {
                        if (BGaudio.clip != null && sounds[i].clip.name == BGaudio.clip.name)
                        {
                            Stop();
                        }
                        sounds[i].clip = null;
                        ResManager.UnloadAsset(sounds[i].soundName);
                    }
                }
                Util.ClearMemory();
            }
        }

        /// <summary>
        /// Releases all Unity clips and empties every map; afterwards, play calls for those names
        /// return until the names are added again.
        /// </summary>
        public void DisposeAll()
        {
            foreach (KeyValuePair<string,SoundInfoBase> value in sounds)
            {
                if (value.Value.UseAndroidSDK == 1)
                {
                    
                }
                else
                {
                    value.Value.clip = null;
                    ResManager.UnloadAsset(value.Value.soundName);
                }
            }
            soundsById.Clear();
            sounds.Clear();
            groups.Clear();
            PlayingLoopSound.Clear();
            Util.ClearMemory();
        }

        #region UIChange
        /// <summary>
        /// Unlike the other play methods, this queues a replay on FinishCallBack while the entry is
        /// Loading, instead of dropping the request.
        /// </summary>
        public void PlayUISound(string soundName){
            if(!CanPlaySoundEffect()){
                return;
            }

            SoundInfoBase soundInfo = Get(soundName);
            if (soundInfo == null) return;


            if (soundInfo.isInit == SoundInfoBase.SoundState.NotLoad)
            {
                Load(soundInfo, () => {
                    PlayUISound(soundName);
                });
                return;
            }
            else if (soundInfo.isInit == SoundInfoBase.SoundState.Loading)
            {
                soundInfo.FinishCallBack += () => {
                    PlayUISound(soundName);
                };
                return;
            }

            if (soundInfo.UseAndroidSDK == 1)
            {
            }
            else
            {
                // Passing 2 stops the UI source, so a new UI sound cuts off the previous one.
                StopUISound(2);
                if (soundInfo.clip != null)
                {
                    // PlayOneShot's scale multiplies by the source volume, so dividing by it makes
                    // the heard volume equal effectVolume; for example, 0.8 / 0.5 = 1.6, and 1.6 ×
                    // 0.5 = 0.8.
                    UIaudio.PlayOneShot(soundInfo.clip, effectVolume / UIaudio.volume);
                }
                else
                {
                    AssetManager.LoadAsync<AudioClip>(soundName, string.Empty, (clip) => {
                        soundInfo.clip = clip;
                        soundInfo.isInit = SoundInfoBase.SoundState.Ready;
                        UIaudio.PlayOneShot(soundInfo.clip, effectVolume / UIaudio.volume);

                    }, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);

                }
            }
        }

        /// <summary>
        /// With the default of 1 this does nothing; any other value stops and clears the UI source.
        /// </summary>
        public void StopUISound(int UseAndroidSDK = 1)
        {

            if (UseAndroidSDK == 1)
            {
            }
            else
            {
                UIaudio.Stop();
                UIaudio.clip = null;
            }
        }
        #endregion
    }
}
