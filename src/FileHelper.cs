using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization;

/// <description> Read and save objects from individual files </description>
///
/// <class-usage> 
/// Save to file
/// Call static method FileHelper.WriteFile<T>(string relative_path, T object, bool encrypted) and the object will be saved to file; it returns false when the save failed. 
/// Note: Use Application.persistentDataPath to get the correct path
///
/// Read from file 
/// T object = Filehelper.ReadFile<T>(string path_to_file, bool encrypted) which will return the object at the cost of pre-casting
/// </class-usage>
///
class FileHelper {

    public static T ReadFile<T>(string file, bool decrypt) {
        T loadedObj = default(T);
        BinaryFormatter bFormatter = new BinaryFormatter();


        Stream stream=null;
        using (FileStream fileStream = new FileStream(file, FileMode.Open)) {
            if(fileStream.Length == 0) {
                return loadedObj;
            }
            if(decrypt) {
                byte[] IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER".Substring(0, 8));
                byte[] KEY_64 = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER".Substring(0, 8));
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider()) {
                    stream = new CryptoStream(fileStream, des.CreateDecryptor(KEY_64, IV), CryptoStreamMode.Read);
                } 
            } else {
                stream = fileStream;
            }

            try {
                using (stream) {
                    loadedObj = (T)bFormatter.Deserialize(stream);
                }
            } catch(SerializationException e) {
                Debug.Log("Filehelper: Failed to open the file " + file + " , that should " + (decrypt ? string.Empty : " not") + " be decrypted. " + e.Message);
                return loadedObj;
            }
        }
        return loadedObj;
    }

    public static bool WriteFile<T>(string file,T bObj, bool encrypt) {
        BinaryFormatter bFormatter = new BinaryFormatter();

        using (FileStream fileStream = new FileStream(file, FileMode.Create)) {
            try {
                Stream stream;
                if(encrypt) {

                    byte[] IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER".Substring(0, 8));
                    byte[] KEY_64 = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER".Substring(0, 8));
                    using (DESCryptoServiceProvider des = new DESCryptoServiceProvider()) {
                        stream = new CryptoStream(fileStream, des.CreateEncryptor(KEY_64, IV), CryptoStreamMode.Write);
                    } 
                } else {
                    stream = fileStream;
                }
                using (stream) {
                    bFormatter.Serialize(stream, bObj);
                }
            } catch {
                Debug.Log("Filehelper: Failed to save the file " + file + " , that should " + (encrypt ? string.Empty : " not") + " be encrypted");
                return false;
            }
        }
        return true;
    }
}
