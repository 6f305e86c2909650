using System.Collections;
using UnityEngine;

namespace App.Core.ImageManager
{
    /// <summary>
    /// Loads an image from a url under a parent: an "ImageLoader" object appears at once, and its
    /// "WebImage" sprite child once the download has ended, so callers poll for that child.
    /// </summary>
    public class WebImageLoader : MonoBehaviour
    {
        private string _url;

        public static void Load(GameObject parent, string url)
        {
            var go = new GameObject("ImageLoader");
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
                go.layer = parent.layer;
            }
            go.AddComponent<WebImageLoader>()._url = url;
        }

        private void Start()
        {
            StartCoroutine(Download());
        }

        private IEnumerator Download()
        {
            var www = new WWW(_url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
                Debug.Log("WebImageLoader: " + _url + ": " + www.error);

            var image = new GameObject("WebImage");
            image.transform.SetParent(transform, false);
            image.layer = gameObject.layer;
            image.AddComponent<tk2dSprite>();
        }
    }
}
