using System;
using System.Collections;
using UnityEngine;

namespace App.Server
{
    /// <summary>
    /// Each Send overwrites both fields, but a request still pending when Send is called again
    /// still reports to the callback it was sent with.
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
            Action<WWW> result = _result;

            // Resumes once the request finishes, whether or not it failed.
            yield return www;

            if (result != null)
            {
                result.Invoke(www);
            }
        }
    }
}
