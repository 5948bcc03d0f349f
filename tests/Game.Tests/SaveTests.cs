/*
 * Checks that SerializeHelper writes UserData to the persistent data folder without the auth key
 * readable as UTF-8 text. It also checks that the data reads back unchanged and that a file with
 * an altered last byte is refused.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : EngineTest
    {
        [Fact]
        public void UserDataSavedEncryptedReadsBack()
        {
            Assert.True(SerializeHelper.Save(new UserData { UID = 123456789, AuthKey = "secret-key" }, "ud.bin"));

            byte[] raw = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ud.bin"));
            Assert.DoesNotContain("secret-key", Encoding.UTF8.GetString(raw));

            Assert.True(SerializeHelper.Load(out UserData loaded, "ud.bin"));
            Assert.Equal(123456789, loaded.UID);
            Assert.Equal("secret-key", loaded.AuthKey);
        }

        [Fact]
        public void DamagedSaveIsNotRead()
        {
            SerializeHelper.Save(new UserData { UID = 5, AuthKey = "k" }, "ud.bin");
            string file = Path.Combine(Application.persistentDataPath, "ud.bin");
            byte[] raw = File.ReadAllBytes(file);
            // XOR with 0x5a always changes the last byte, so Load must notice the change and
            // return false.
            raw[raw.Length - 1] ^= 0x5a;
            File.WriteAllBytes(file, raw);

            Assert.False(SerializeHelper.Load(out UserData loaded, "ud.bin"));
        }
    }
}
