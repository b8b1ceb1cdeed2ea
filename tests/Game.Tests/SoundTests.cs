using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundTests : Across
    {
        // J49: a room's AudioSwapper swaps the music when the room turns on, and the next room's swaps it back;
        // the miniboss's fire breath (an animation event) plays its effect where the boss stands.
        [Fact]
        public void RoomsSwapTheMusicAndEffectsPlayWhereTheyHappen()
        {
            SoundManager sound = MakeSound();
            var bossRoom = Make("Boss Room");
            bossRoom.SetActive(false);
            bossRoom.AddComponent<AudioSwapper>().newClip = sound.bossAudio;
            var hall = Make("Hall");
            hall.SetActive(false);
            hall.AddComponent<AudioSwapper>().newClip = sound.actionAudio;

            bossRoom.SetActive(true);
            Assert.Same(sound.bossAudio, sound.audioSource.clip);
            Assert.True(sound.audioSource.isPlaying);

            bossRoom.SetActive(false);
            hall.SetActive(true);
            Assert.Same(sound.actionAudio, sound.audioSource.clip);

            var boss = Make("MiniBoss").AddComponent<BossAI>();
            boss.transform.position = new Vector3(4, 2, 0);
            Host.AnimationEvent(boss.gameObject, "FeuerSpeien");
            AudioSource effect = Assert.Single(Effects());
            Assert.Same(sound.MiniBoss_FeuerSpeienSFX, effect.clip);
            Assert.True(effect.isPlaying);
            Assert.Equal(new Vector3(4, 2, 0), effect.transform.position);
        }

        // Asking for the track already set doesn't restart it.
        [Fact]
        public void TheSameTrackIsNotRestarted()
        {
            SoundManager sound = MakeSound();
            sound.SwapToActionAmbience();
            sound.audioSource.time = 30f;

            sound.SwapToActionAmbience();

            Assert.Equal(30f, sound.audioSource.time);
        }

        // Death silences the music and plays the death tune; the next swap brings music back.
        [Fact]
        public void DeathSilencesTheMusicUntilTheNextSwap()
        {
            SoundManager sound = MakeSound();
            sound.SwapToBossAmbience();

            sound.Maki_Death();
            Assert.Null(sound.audioSource.clip);
            Assert.True(sound.DeathSound.isPlaying);

            sound.SwapToDefaultAudio();
            Assert.Same(sound.defaultAudio, sound.audioSource.clip);
            Assert.True(sound.audioSource.isPlaying);
        }
    }
}
