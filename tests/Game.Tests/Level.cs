/*
 * Builds a level the way it follows the home menu. Load first builds scene 0 with only a
 * SaveManager, points it at slot 1's save file and registers a builder for the level. It then
 * loads the level through SceneManager and steps two frames. The builder runs Scene and then the
 * test's extra objects. Scene creates the managers, rooms, camera and player, wires them together
 * and keeps them in the protected fields for the tests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // A level scene as the engine would load it after the home menu: the SaveManager from the first
    // scene (slot 1), then the level's managers (the room switcher by its tag), rooms, camera and the
    // player, their references set.
    public abstract class Level : World
    {
        /// <summary>
        /// Saver comes from scene 0. All the other fields are set by Scene when the level loads.
        /// </summary>
        protected SaveManager Saver;
        protected Player Player;
        protected Movement Movement;
        protected UIManager UI;
        protected InventoryManager Inventory;
        protected SoundManager Sound;
        protected RaumArray Rooms;
        protected RaumManager RoomChanger;
        protected CamerFollow Cam;

        // Starts slot 1 in scene `index`; `extra` adds the test's own objects to the level.
        protected void Load(int index = 1, Action extra = null)
        {
            Host.SceneBuilders[0] = () => Saver = Make("SaveManager").AddComponent<SaveManager>();
            Host.LoadScene(0);
            // The slot and its file path are chosen before the level loads, so the level uses slot
            // 1's file.
            Saver.currentSaveFileIndex = 1;
            Saver.currentSaveFilePath = Saver.currentMetaData().saveFilePath;
            // The test's extra objects run after Scene, so they can use the fields Scene has just
            // set.
            Host.SceneBuilders[index] = () => { Scene(); extra?.Invoke(); };
            UnityEngine.SceneManagement.SceneManager.LoadScene(index);
            Host.Step();
            Host.Step();
        }

        void Scene()
        {
            Make("AwakeCaller").AddComponent<AwakeCallerS>();
            Sound = Host.Fill(Make("SoundManager", "Sound").AddComponent<SoundManager>());
            Sound.gameObject.AddComponent<AudioSource>();
            Sound.gameObject.AddComponent<AudioLowPassFilter>();
            Host.Fill(Make("MaterialHolder").AddComponent<MaterialHolderObject>());
            Make("CountDownText").AddComponent<TMPro.TextMeshProUGUI>();
            Make("Tutorial Video Player").AddComponent<UnityEngine.Video.VideoPlayer>();
            Make("Ausdauer Bar").AddComponent<Image>();
            // Becomes the child of "Ausdauer Bar", found by name.
            Make("Fill").AddComponent<Image>().transform.SetParent(GameObject.Find("Ausdauer Bar").transform);
            Make("Game Dialog Handler").AddComponent<Game_Dialog_Handler>();

            // The second argument to Make is the tag. The array carries "RaumManager", while the
            // room switcher below carries "Raumwechsler".
            GameObject rooms = Make("Raum Array", "RaumManager");
            Rooms = Host.Fill(rooms.AddComponent<RaumArray>(), 3);
            RoomChanger = Host.Fill(Make("Raum Manager", "Raumwechsler").AddComponent<RaumManager>());
            // Points the room switcher at this scene's room array.
            RoomChanger.raumArray = Rooms;

            GameObject camera = Make("Main Camera", "MainCamera");
            camera.transform.SetParent(Make("Camera Rig").transform);
            camera.AddComponent<Camera>();
            Cam = Host.Fill(camera.AddComponent<CamerFollow>());

            GameObject player = Make("Player", "Player");
            Make("Visual").transform.SetParent(player.transform);
            // The sprite renderer and the animator go on the "Visual" child, not on the player's
            // own object.
            player.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
            player.transform.GetChild(0).gameObject.AddComponent<Animator>();
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<CapsuleCollider2D>();
            Player = Host.Fill(player.AddComponent<Player>());
            Player.sharedAcrossScenes = true;
            Movement = Host.Fill(player.AddComponent<Movement>(), 3);

            UI = Host.Fill(Make("UI Manager").AddComponent<UIManager>(), 3);
            Inventory = Host.Fill(Make("Inventory Manager").AddComponent<InventoryManager>(), 6);
            UI.FullHeart.AddComponent<Animator>();
            UI.HalfHeart.AddComponent<Animator>();
            UI.SharkSwitchUI.SetActive(false); // shown only while the shark form is chosen
            Sound.SoundPrefab.AddComponent<AudioSource>();
            Make("Achievement Manager").AddComponent<AchievementManager>();
            // The on-screen sticks, at rest unless touched.
            Movement.moveJoystick = Make("Move Joystick").AddComponent<FixedJoystick>();
            Movement.aimJoystick = Make("Aim Joystick").AddComponent<FixedJoystick>();
            // The room switcher shares the same move stick object as Movement.
            RoomChanger.moveJoystick = (FixedJoystick)Movement.moveJoystick;
        }
    }
}
