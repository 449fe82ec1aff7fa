/*
 * Writes the assigned GameObject as XML to a file under the project's data folder when the
 * component wakes, and empties that file when F is pressed.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using Framework.Entities;

namespace Framework.GuardianSaveSystem
{
    [AddComponentMenu("Scripts/Framework/Guardian Save System/Angel Level Saver")]
    public class AngelLevelSaver : CoreBehaviour
    {
        /// <summary>
        /// Hides Component.gameObject, so throughout this class gameObject means this assigned
        /// field, which must be set before Awake.
        /// </summary>
        public GameObject gameObject;

        string path;
        XmlSerializer serializer;

        protected override void InnerAwake()
        {
            path = Application.dataPath + "\\Data\\";
            if (!Directory.Exists(path))
            {
                Debug.Log("Create directory");
                Directory.CreateDirectory(path);
            }
            // FileMode.Create overwrites any existing file. The file name is the object's instance
            // ID plus ".txt".
            using (FileStream stream = new FileStream(path + gameObject.GetInstanceID() + ".txt", FileMode.Create))
            {
                serializer = new XmlSerializer(typeof(GameObject));
                serializer.Serialize(stream, gameObject);

                stream.Flush();
            }

        }

        protected override void InnerUpdate()
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                // FileMode.Truncate throws if the file no longer exists.
                using (FileStream stream = new FileStream(path + gameObject.GetInstanceID() + ".txt", FileMode.Truncate))
                {
                    stream.Flush();
                }
            }
        }
    }
}
