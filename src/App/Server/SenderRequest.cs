using System;
using System.Collections;
using UnityEngine;

namespace App.Server
{
    /// <summary>
    /// Each Send overwrites both fields, so a request still pending when Send is called again
    /// reports to the newer callback.
    /// </summary>
    public class SenderRequest : MonoBehaviour
    {
        private WWW _httpResponse;
        private Action<WWW> _result;

        public void Send(WWW httpResponse, Action<WWW> result)
        {
            _httpResponse = httpResponse;
            _result = result;

            StartCoroutine (WaitForRequest(_httpResponse));
        }

        private IEnumerator WaitForRequest(WWW www)
        {
            // Resumes once the request finishes, whether or not it failed.
            yield return www;

            if (_result != null)
            {
                _result.Invoke(www);
            }
        }
    }
}
