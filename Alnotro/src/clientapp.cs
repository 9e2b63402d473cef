/*
 * Unity startup component that sets the server ip and port from the inspector-selected clientIp,
 * then installs event handlers and initialises the networking engine.
 */
using UnityEngine;

using KBEngine;

public class clientapp : KBEMain
{
	public enum ClientIp
	{
		Null,
		NeiWang,
		WaiWang,
		FenviZa,
		ObvoNia,
		/// <summary>
		/// 外网测试服务器
		/// </summary>
		WaiWangCeShi
	};

	/// <summary>
	/// Null matches no case, so the ip and port already held are left unchanged.
	/// </summary>
	public ClientIp clientIp=ClientIp.WaiWangCeShi;

	protected override void Start () 
	{
		switch (clientIp) {
		case ClientIp.NeiWang:
			ip="192.168.1.199";
			port=20013;
			break;
		case ClientIp.WaiWang:
			ip = "203.0.113.10";
			port = 20013;
			break;
		case ClientIp.FenviZa:
			ip="192.168.1.177";
			port=20013;
			break;
		case ClientIp.ObvoNia:
			ip="192.168.1.35";
			port=20013;
			break;
		case ClientIp.WaiWangCeShi:
			ip="203.0.113.20";
			port=20013;
			break;
		default:
			break;
		}
		print("clientapp::start()");

		// Runs after ip and port are assigned, and before initKBEngine.
		installEvents();
		initKBEngine();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
