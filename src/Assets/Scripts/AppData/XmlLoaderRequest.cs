using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.AppData
{
    /// <summary>
    /// Loads content tables as text. A local load reads the TextAsset at localPath from Resources;
    /// a remote load fetches the url and falls back to the local file when the request fails.
    /// Every load ends on a later frame, and OnFinishAll fires once when the last one has ended.
    /// </summary>
    public class XmlLoaderRequest : MonoBehaviour
    {
        private int _pending;
        private Action _onFinishAll;

        public void StartLoad(string url, string localPath, Action<string> onSuccess, Action onError, bool local)
        {
            _pending++;
            StartCoroutine(Load(url, localPath, onSuccess, onError, local));
        }

        /// <summary>
        /// Fires at once when nothing is pending, otherwise after the last pending load.
        /// </summary>
        public void OnFinishAll(Action onFinish)
        {
            _onFinishAll = onFinish;
            if (_pending == 0)
            {
                FinishAll();
            }
        }

        /// <summary>
        /// Editor use: fetches url and hands its text and the caller's entry back.
        /// </summary>
        public void GetTextEditor<T>(string url, Action<string, T> onSuccess, Action<string> onError, T data)
        {
            StartCoroutine(Fetch(url, onSuccess, onError, data));
        }

        private IEnumerator Load(string url, string localPath, Action<string> onSuccess, Action onError, bool local)
        {
            string text = null;
            if (!local)
            {
                WWW www = new WWW(url);
                yield return www;
                if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
                {
                    text = www.text;
                }
            }
            else
            {
                yield return null;
            }

            if (text == null)
            {
                TextAsset asset = Resources.Load<TextAsset>(localPath);
                if (asset != null)
                {
                    text = asset.text;
                }
            }

            try
            {
                if (text != null)
                {
                    onSuccess(text);
                }
                else if (onError != null)
                {
                    onError();
                }
            }
            finally
            {
                _pending--;
                if (_pending == 0)
                {
                    FinishAll();
                }
            }
        }

        private IEnumerator Fetch<T>(string url, Action<string, T> onSuccess, Action<string> onError, T data)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                onSuccess(www.text, data);
            }
            else
            {
                onError(www.error);
            }
        }

        private void FinishAll()
        {
            Action onFinish = _onFinishAll;
            _onFinishAll = null;
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
