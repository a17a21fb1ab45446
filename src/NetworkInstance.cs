/*
 * SendProtocol writes one line through JFSocket: the code, a space, then the message's public
 * fields as JSON. A coroutine then checks once per frame until the reply task completes. The
 * reply's leading code picks its type from Replies, which holds only 1 for MessageUploadScoreNoti.
 * The parsed object goes to receiveHandler as its sender.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace Project.Net
{
	//协议：一行 "编号 JSON"，回复同样格式
	public class NetworkInstance : MonoBehaviour
	{
		public static NetworkInstance instance;
		public event EventHandler receiveHandler;

		[SerializeField]
		private JFSocket _socket;

		private static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };
		private static readonly Dictionary<int, Type> Replies = new Dictionary<int, Type> {
			{ 1, typeof(tnt.game.MessageUploadScoreNoti) }
		};

		void Awake ()
		{
			instance = this;
		}

		public void SendProtocol (int code, object message)
		{
			StartCoroutine (Receive (_socket.Request (code + " " + JsonSerializer.Serialize (message, message.GetType (), Fields))));
		}

		//回复在之后的帧里交给receiveHandler
		IEnumerator Receive (Task<string> reply)
		{
			do {
				yield return null;
			} while (!reply.IsCompleted);
			string[] parts = reply.Result.Split (' ', 2);
			object message = JsonSerializer.Deserialize (parts [1], Replies [int.Parse (parts [0])], Fields);
			if (receiveHandler != null) {
				receiveHandler (message, EventArgs.Empty);
			}
		}
	}
}
