using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

namespace App.Server
{
	/// <summary>
	/// One server call: its type, its data fields and the callback that gets the reply text.
	/// </summary>
	public class Request
	{
		private string _type;
		private Action<object> _response;
		private Dictionary<string, object> _data = new Dictionary<string, object>();

		public string Uid = string.Empty;

		public Request(string type, Action<object> response)
		{
			_type = type;
			_response = response;
		}

		public void AddData(string key, object value)
		{
			_data[key] = value;
		}

		/// <summary>
		/// Posted as type, uid and one field per data key: strings and numbers as they are,
		/// tables and lists as JSON.
		/// </summary>
		public WWWForm GetDataForm()
		{
			WWWForm form = new WWWForm();
			form.AddField("type", _type);
			form.AddField("uid", Uid);
			foreach (KeyValuePair<string, object> pair in _data)
			{
				string value = pair.Value is IConvertible
					? Convert.ToString(pair.Value, CultureInfo.InvariantCulture)
					: JsonConvert.SerializeObject(pair.Value);
				form.AddField(pair.Key, value);
			}
			return form;
		}

		public void Invoke(object data)
		{
			if (_response != null)
			{
				_response(data);
			}
		}
	}
}
