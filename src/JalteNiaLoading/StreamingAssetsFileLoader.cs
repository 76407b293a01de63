/*
 * Reads text files from Unity's StreamingAssets folder asynchronously and keeps a per-file-name
 * record of status and content. Load registers the name and starts a coroutine. Callers poll
 * GetStatus until the status leaves InProgress, then RetrieveResult hands over the text and drops
 * the record. Paths containing "://" are fetched with UnityWebRequest, other paths with
 * File.ReadAllText, and a failure on either route sets Error.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.Networking;

using JalteNia.Assistant.Loading;

namespace JalteNia.Assistant.JalteNiaLoading
{
    public class StreamingAssetsFileLoader : MonoBehaviour
    {
        /// <summary>
        /// Status starts as None and Result as an empty string until OnResult stores the text and
        /// marks the record Loaded.
        /// </summary>
        private class LoadData
        {
            public LoadStatus Status { get; private set; }

            public string Result { get; set; }

            public LoadData()
            {
                Status = LoadStatus.None;
                Result = string.Empty;
            }

            public void UpdateStatus(LoadStatus status)
            {
                Status = status;
            }

            public void OnResult(string result)
            {
                Result = result;
                Status = LoadStatus.Loaded;
            }
        }

        private IDictionary<string, LoadData> results = new Dictionary<string, LoadData>();

        /// <summary>
        /// Returns null both for an unknown name and for a file not yet Loaded. Because the record
        /// is removed on success, a second call for the same name returns null.
        /// </summary>
        public string RetrieveResult(string fileName)
        {
            if (results.TryGetValue(fileName, out var result) == false)
            {
                return null;
            }

            if (result.Status != LoadStatus.Loaded)
            {
                return null;
            }

            results.Remove(fileName);
            return result.Result;
        }

        /// <summary>
        /// Asking about an unknown name creates a record with status None, so querying alone adds
        /// entries.
        /// </summary>
        public LoadStatus GetStatus(string fileName)
        {
            if (results.TryGetValue(fileName, out var result) == false)
            {
                result = new LoadData();
                results.Add(fileName, result);
            }

            return result.Status;
        }

        public LoadStatus Load(string fileName)
        {
            if (results.TryGetValue(fileName, out var loadData) == false)
            {
                loadData = new LoadData();
                results.Add(fileName, loadData);
            }

            // StartCoroutine runs the coroutine synchronously up to its first yield. A local file
            // therefore usually returns Loaded or Error here, while a web request returns
            // InProgress.
            StartCoroutine(LoadCoroutine(fileName));

            return loadData.Status;
        }

        public IEnumerator LoadCoroutine(string fileName)
        {
            // Expects Load or GetStatus to have created the record first; otherwise the indexer
            // throws KeyNotFoundException.
            results[fileName].UpdateStatus(LoadStatus.InProgress);

            var filePath = Path.Combine(Application.streamingAssetsPath, fileName);

            string jsonData = "";
            // A "://" in the combined path means StreamingAssets is addressed by URL, which File
            // APIs cannot open, so a web request is used instead.
            if (filePath.Contains("://"))
            {
                using (var request = UnityWebRequest.Get(filePath))
                {
                    yield return request.SendWebRequest();

                    if (request.result != UnityWebRequest.Result.Success)
                    {
                        results[fileName].UpdateStatus(LoadStatus.Error);
                        yield break;
                    }

                    jsonData = request.downloadHandler.text;
                }
            }
            else
            {
                try
                {
                    jsonData = File.ReadAllText(filePath);
                }
                catch (System.Exception)
                {
                    results[fileName].UpdateStatus(LoadStatus.Error);
                    yield break;
                }
            }
            // Reached only on success, since both failure branches exit with yield break.
            results[fileName].OnResult(jsonData);
        }
    }
}
