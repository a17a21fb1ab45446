/*
 * Sends one line to the configured host and port and reads one line back, on a thread-pool task.
 * The connection opens on the first request and is reused after that. The lock keeps concurrent
 * requests from interleaving their lines and replies. OnDestroy closes the connection.
 */
using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Project.Net
{
	//到成绩服务器的TCP连接，一行一条消息
	public class JFSocket : MonoBehaviour
	{
		[SerializeField]
		private string _host;
		[SerializeField]
		private int _port;
		private TcpClient _client;
		private StreamReader _reader;
		private StreamWriter _writer;

		//发送一行，返回服务器回复的一行；第一次发送时连接
		public Task<string> Request (string line)
		{
			return Task.Run (() => {
				lock (this) {
					if (_client == null) {
						_client = new TcpClient (_host, _port);
						_reader = new StreamReader (_client.GetStream ());
						_writer = new StreamWriter (_client.GetStream ()) { AutoFlush = true };
					}
					_writer.WriteLine (line);
					return _reader.ReadLine ();
				}
			});
		}

		void OnDestroy ()
		{
			if (_client != null) {
				_client.Close ();
			}
		}
	}
}
