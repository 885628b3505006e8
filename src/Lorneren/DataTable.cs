/*
 * Base class for tables that load rows by name and pass them to a subclass's InsertData. LoadFile
 * prefers a file under the cache folder, decoding and decrypting it unless told not to, and
 * otherwise converts the bundled TSV resource to JSON. LoadLocalFile always uses the resource.
 * Both methods expect a JSON object whose tableName key holds the row list.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Lorneren
{
    public abstract class DataTable
    {
        /// <summary>
        /// Called at most once per load, with the list of row objects.
        /// </summary>
        public abstract void InsertData(List<JSONObject> datas);

        public void LoadFile(string tableName, bool useEncrypt = true)
        {
            StringBuilder path = new StringBuilder();
            path.Append(Application.temporaryCachePath);
            path.Append("/Assets/");
			path.Append(tableName);

            string filePath = path.ToString();

            StringBuilder json = new StringBuilder();

            if (!File.Exists(filePath))
            {
                // The converted TSV text is wrapped as {"name" : element} under the table name, so
                // GetJSONList below can find it.
                TextAsset res = Resources.Load(tableName, typeof(TextAsset)) as TextAsset;
                if (res != null)
                {
                    json.Append("{");

                    string element = JSONObject.TsvToJson(res.text);
                    json.Append(string.Format("\"{0}\" : {1}", tableName, element));

                    json.Append("}");
                }
            }
            else
            {
                // The cached text is appended as is, without the table name being added, so it
                // must already decode to the wrapped JSON object.
                FileStream file = File.OpenRead(path.ToString());
                StreamReader reader = new StreamReader(file, Encoding.UTF8);

                string text = reader.ReadToEnd();
                string decryptText = string.Empty;

				if(useEncrypt)
				{
					byte[] output;
					// The text is read as Base64 first; FromBase64String throws on text that is
					// not valid Base64. When Aes.Decrypt returns false, decryptText stays empty.
					if (Aes.Decrypt(System.Convert.FromBase64String(text), Aes.Type.Simple, out output))
					{
						decryptText = Encoding.UTF8.GetString(output);
					}
				}
				else
				{
					decryptText = text;
				}

                json.Append(decryptText);
            }

            JSONObject jsonObj = new JSONObject(json.ToString());
            List<JSONObject> datas = jsonObj.GetJSONList(tableName);
            // InsertData is skipped when the named list is absent, so any static values set before
            // LoadFile stay as they were.
            if (datas != null)
            {
                InsertData(datas);
            }
        }

		public void LoadLocalFile(string tableName, bool useEncrypt = true)
		{
			StringBuilder path = new StringBuilder();
			path.Append(Application.temporaryCachePath);
			path.Append("/Assets/");
			path.Append(tableName);

			string filePath = path.ToString();
			StringBuilder json = new StringBuilder();
			// Reads only the bundled resource, never the cached file.
			TextAsset res = Resources.Load(tableName, typeof(TextAsset)) as TextAsset;
			if (res != null)
			{
				json.Append("{");
				string element = JSONObject.TsvToJson(res.text);
				json.Append(string.Format("\"{0}\" : {1}", tableName, element));
				json.Append("}");
			}

			JSONObject jsonObj = new JSONObject(json.ToString());
			List<JSONObject> datas = jsonObj.GetJSONList(tableName);
			if (datas != null)
			{
				InsertData(datas);
			}
		}
    }
}
