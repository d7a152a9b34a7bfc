/*
 * Keeps settings, high scores, tutorial progress and per-mask unlock flags in one serializable
 * Save object held in the static Instance. GetSave must run before any code reads Instance. It
 * deserializes the file in the user's Documents folder through a restricted binder, falls back to
 * GetNewSave on any error, and then pads MasksUnlock up to Mask.masks_number. GetNewSave writes
 * its defaults to disk at once through SaveGame, while the two cheat builders only replace
 * Instance in memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using MaskUp.Shared;
using MaskGame;

namespace MaskGame
{
    [Serializable]
    public class Save
    {
        public bool ShowFPS;
        public bool EnableVibrations;
        public bool CheatSave;
        public bool OldPunch;

        public float SEVolume;
        public float MusicVolume;
        public float SaveVersion;

        public int HighScore;
        public int unlocked_tutorial;
        public int tutorials_done;
        public int HighPacificScore;
        public int HighNeutralScore;

        /// <summary>
        /// Indexed by mask number. Other code reads entries such as 51 and 71, so the list must
        /// hold at least Mask.masks_number entries.
        /// </summary>
        public List<bool> MasksUnlock;

        public static string path;

        public static Save Instance;

        public Save()
        {
            if (Instance != null)
            {
                Instance = this;
            }
        }

        public static void GetSave() // Decode save from file or create new save
        {
            string path = GetSavePath();
            Console.WriteLine("SAVE LOCATION : " + path);
            if (File.Exists(path)) // if save exists, load it
            {
                Console.WriteLine("SAVE EXISTS");
                BinaryFormatter bin = new BinaryFormatter();
                bin.Binder = new SaveBinder();
                // Any exception, including the binder rejecting a type, drops the file's contents:
                // a fresh save is created and written to the same path, and the menu shows an info
                // message.
                try
                {
                    using (FileStream fs = File.Open(path, FileMode.Open))
                    {
                        Save.Instance = (Save)bin.Deserialize(fs);
                    }
                }
                catch
                {
                    Console.WriteLine("FAILED TO RETRIEVE SAVE");
                    MenuManager.info_string = "failed to retrieve existing save..";
                    GetNewSave();
                }
            }

            else // create new save
            {
                Console.WriteLine("SAVE DONT EXIST");
                GetNewSave();
            }

            // A loaded list shorter than Mask.masks_number is padded with locked entries, and
            // OldPunch is set only in that case. A longer list is kept as it is.
            if (Save.Instance.MasksUnlock.Count < Mask.masks_number)
            {
                while (Save.Instance.MasksUnlock.Count < Mask.masks_number)
                {
                    Save.Instance.MasksUnlock.Add(false);
                }
                Save.Instance.OldPunch = true;
            }

        }

        public static void GetNewSave()
        {
            Console.WriteLine("Creating new save");

            Save.Instance = new Save();
            Instance.ShowFPS = false;
            Instance.EnableVibrations = true;
            Instance.SEVolume = 0.8f;
            Instance.MusicVolume = 1;
            Instance.HighScore = 0;
            Instance.unlocked_tutorial = 1;
            Instance.HighPacificScore = 0;
            Instance.HighNeutralScore = 0;
            Instance.SaveVersion = 2;

            Instance.MasksUnlock = new List<bool>();
            for (int i = 0; i < Mask.masks_number; i++)
            {
                Instance.MasksUnlock.Add(false);
            }
            // Mask 0 is the only mask unlocked in a fresh save.
            Instance.MasksUnlock[0] = true; // Unlock first mask


            Instance.OldPunch = true;
            // Written at once so the file exists on the next launch.
            SaveGame();

        }

        public static void GetCheatSave()
        {
            Instance = new Save();
            Instance.ShowFPS = false;
            Instance.EnableVibrations = true;
            Instance.SEVolume = 0.8f;
            Instance.MusicVolume = 1;
            Instance.HighScore = 3;
            Instance.unlocked_tutorial = 1;

            // Every mask is unlocked, and nothing is written to disk.
            Instance.MasksUnlock = new List<bool>();
            for (int i = 0; i < Mask.masks_number; i++)
            {
                Instance.MasksUnlock.Add(true);
            }
        }

        public static void GetCheatSaveRecover()
        {
            Instance = new Save();
            Instance.ShowFPS = false;
            Instance.EnableVibrations = true;
            Instance.SEVolume = 0.8f;
            Instance.MusicVolume = 1;
            Instance.HighScore = 62;
            Instance.unlocked_tutorial = 3;
            Instance.MasksUnlock = new List<bool> { true, true, true, true, true, true, true, true, false, true, false, false, false, true, true };
            for (int i = 0; i < Mask.masks_number; i++)
            {
                Instance.MasksUnlock.Add(false);
            }
        }

        public static void SaveGame()
        {
            // Uses the same Documents path that GetSave reads from.
            string path = GetSavePath();
            Console.WriteLine("SAVE LOCATION : " + path);
            Stream saveFileStream = File.OpenWrite(path);
            BinaryFormatter saveFormatter = new BinaryFormatter();
            saveFormatter.Serialize(saveFileStream, Save.Instance);
            Console.WriteLine(saveFileStream);
            saveFileStream.Flush();
            saveFileStream.Close();
            saveFileStream.Dispose();
        }

        private static string GetSavePath()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            return Path.Combine(path, "save.txt");
        }

        private static string GetConfigPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Save/config.txt");
        }

        private sealed class SaveBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves only the Save type and List&lt;bool&gt;. Any other type name throws, and
            /// GetSave's catch turns that into a new save.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Save).FullName)
                {
                    return typeof(Save);
                }
                if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[System.Boolean,"))
                {
                    return typeof(List<bool>);
                }
                throw new SerializationException("Unexpected type in save file: " + typeName);
            }
        }
    }
}
