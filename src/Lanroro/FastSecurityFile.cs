using System;


#if UNITY_WEBPLAYER || UNITY_IPHONE
#else
using Polenter.Serialization;
#endif

using UnityEngine;


namespace Lanroro {
    public class FastSecurityFile<T> where T : class, new() {
        public string fileName;
        public T      content;

        public FastSecurityFile(string name) {
            fileName = name;

            try {
                #if UNITY_WEBPLAYER || UNITY_IPHONE

                #else
                string fullName = Application.persistentDataPath + "/cache0/" + fileName + ".cache";

                if (!System.IO.File.Exists(fullName)) {
                    return;
                }

                System.IO.FileStream fileStream = System.IO.File.Open(fullName, System.IO.FileMode.Open);

                byte[] encodedBytes;
                byte[] testedBytes;

                encodedBytes = new byte[fileStream.Length];
                fileStream.Read(encodedBytes, 0, encodedBytes.Length);

                fileStream.Close();

                testedBytes = DigitalSignature.decrypt(encodedBytes);

                if (testedBytes[0] != 0x7b
                    || testedBytes[1] != 0x22) {
                    return;
                }

                string configString = System.Text.Encoding.UTF8.GetString(testedBytes);

                content = LitJson.JsonMapper.ToObject<T>(configString);

                #endif
            } catch(Exception e) {
                Debug.LogWarning(e);
            } finally {
                if (null == content) {
                    content = new T();
                }
            }
        }
        
        /// <summary>
        /// Saves the pool file.
        /// </summary>
        public virtual void Save() {
            string fileFullName   = Application.persistentDataPath + "/cache0/" + fileName + ".cache";

            System.IO.FileStream fileStream = System.IO.File.Open(fileFullName, System.IO.FileMode.OpenOrCreate);

            byte[] bytesToEncode = System.Text.Encoding.UTF8.GetBytes(LitJson.JsonMapper.ToJson(content));

            byte[] encodedBytes;
            encodedBytes = DigitalSignature.encrypt(bytesToEncode);

            fileStream.SetLength(encodedBytes.Length);
            fileStream.Write(encodedBytes, 0, encodedBytes.Length);

            fileStream.Close();
        }
        
        /// <summary>
        /// Reloads the file.
        /// </summary>
        public virtual void Reload() {
            try {
                #if UNITY_WEBPLAYER || UNITY_IPHONE

                #else
                    string fullName = Application.persistentDataPath + "/cache0/" + fileName + ".cache";

                    if (!System.IO.File.Exists(fullName)) {
                        return;
                    }

                    System.IO.FileStream fileStream = System.IO.File.Open(fullName, System.IO.FileMode.Open);

                    byte[] encodedBytes;
                    byte[] testedBytes;

                    encodedBytes = new byte[fileStream.Length];
                    fileStream.Read(encodedBytes, 0, encodedBytes.Length);

                    fileStream.Close();

                    testedBytes = DigitalSignature.decrypt(encodedBytes);

                    if (testedBytes[0] != 0x7b
                        || testedBytes[1] != 0x22) {
                        return;
                    }

                    string configString = System.Text.Encoding.UTF8.GetString(testedBytes);

                    content = LitJson.JsonMapper.ToObject<T>(configString);
                    #endif
            } catch (Exception e) {
                Debug.LogWarning(e);
            } finally {
                if (null == content) {
                    content = new T();
                }
            }
        }
    }
}
