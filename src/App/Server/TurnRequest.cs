/*
 * Keeps an ordered list of Request objects for one server URL and sends them one at a time through
 * a SenderRequest component, attached to a new object under EnterPoint. EnterFrame is the clock:
 * it posts the head of the list only on every 60th call, and only when nothing is in flight. On
 * success, CompleteRequest hands the response text to the request's callback; on failure, it hands
 * the error text to the error callback. In both cases the request is removed, so nothing is
 * retried.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;

namespace App.Server
{
	public class TurnRequest
	{
		private Request _currentRequest;
		private Action<object> _errorResponse;
		private SenderRequest _sender;

		private int _countErrors = 0;
		private int _currTimeWait = 0;
		private int _maxTimeWait = 60;

		private string _parentName = "EnterPoint";
		private string _objectName = "ServerRequestCreator";

		private string _serverPath = string.Empty;

		private GameObject _object;
		private GameObject _parent;
		private List<Request> _list = new List<Request>();

		public TurnRequest(string serverPath)
		{
			FrameCreator.AddNormal(EnterFrame, 0f, false);
			_serverPath = serverPath;
			_parent = GameObject.Find(_parentName);
			_object = new GameObject(_objectName);
			GOManager.SetParent(_parent, _object, true);
			if (_object != null)
			{
				_sender = _object.AddComponent<SenderRequest>();
			}
		}

		public void Add(Request request)
		{
			_list.Add(request);
		}

		public void SetErrorResponse(Action<object> response)
		{
			_errorResponse = response;
		}

		public void EnterFrame()
		{
			_currTimeWait ++;
			// With _maxTimeWait at 60, calls 1 to 59 return early and call 60 may send before the
			// counter restarts, so a queued request waits for the next 60th call.
			if (_currTimeWait < _maxTimeWait)
			{
				return;
			}
			_currTimeWait = 0;
			if (_currentRequest == null && _list.Count > 0)
			{
				Send();
			}

		}

		private void Send()
		{
			_currentRequest = _list[0];
			WWW www = new WWW(_serverPath, _currentRequest.GetDataForm());
			if (_sender != null)
			{
				_sender.Send(www, CompleteRequest);
			}
			else
			{
				_parent = GameObject.Find(_parentName);
				_object = new GameObject(_objectName);
				GOManager.SetParent(_parent, _object, true);
				if (_object != null)
				{
					_sender = _object.AddComponent<SenderRequest>();
				}
				if (_sender != null)
				{
					_sender.Send(www, CompleteRequest);
				}
			}
		}

		private void CompleteRequest(WWW www)
		{
			if (www.error == null)
			{
				_currentRequest.Invoke(www.text);
				_list.Remove(_currentRequest);
				_currentRequest = null;
				_countErrors = 0;
			}
			else
			{
				_countErrors ++;
				if (_countErrors >= 1)
				{
					if (_errorResponse != null)
					{
						_errorResponse.Invoke(www.error);
					}                
					_list.Remove(_currentRequest);
					_currentRequest = null;
					return;
				}

				_currentRequest = null;
			}
		}
	}
}
