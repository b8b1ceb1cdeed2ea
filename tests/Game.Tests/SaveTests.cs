using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : World
    {
        // J5: a SaveableMonoBehaviour's data, written by SaveManager.save, comes back on the next start.
        [Fact]
        public void SavedDataComesBackOnTheNextStart()
        {
            SaveManager saver = null;
            AufzugKey key = null;
            Host.SceneBuilders[0] = () =>
            {
                saver = Make("SaveManager").AddComponent<SaveManager>();
                Make("AwakeCaller").AddComponent<AwakeCallerS>();
                key = Make("ElevatorKey").AddComponent<AufzugKey>();
            };
            Host.LoadScene(0);
            Host.Step();
            key.save.collected = true;
            // Index 1 yields the file name "Save 1" checked below and loaded again after Restart.
            saver.currentSaveFileIndex = 1;
            saver.save();
            Assert.True(new FileInfo(Path.Combine(DataPath, "SaveFilesFolder", "Save 1")).Length > 0);

            Restart();
            Host.SceneBuilders[0] = () =>
            {
                saver = Make("SaveManager").AddComponent<SaveManager>();
                saver.currentSaveFilePath = DataPath + "/SaveFilesFolder/Save 1";
                Make("AwakeCaller").AddComponent<AwakeCallerS>();
                key = Make("ElevatorKey").AddComponent<AufzugKey>();
            };
            Host.LoadScene(0);
            Host.Step();
            Assert.True(key.save.collected);
            Assert.False(key.gameObject.activeSelf);

            // A save file that holds an object of another kind is refused like an unreadable one.
            using (FileStream file = File.Create(saver.currentSaveFilePath))
                new BinaryFormatter().Serialize(file, new Dictionary<string, object> { ["Fremd"] = new StringBuilder("x") });
            saver.LoadFileOrCreateOne();
            Assert.Empty(saver.saveData);
        }
    }
}
