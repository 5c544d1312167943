/*
 * Pings a fixed host when the scene starts and logs "connect" or "not connect". Each ping that
 * runs past five seconds is dropped and a new one is started. The coroutine ends only after a ping
 * finishes within the limit.
 */
using UnityEngine;
using System.Collections;

public class CheckNetWork : MonoBehaviour {



	void Start () {

		StartCoroutine(TestConnection());
	}
	

	IEnumerator  TestConnection(){    //测试网络是否联接成功
		
			float timeTaken = 0.0f;
			float maxTime = 5.0f;  //联接时间为5秒
			while(true){
				Ping testPing = new Ping("www.apple.com");
				timeTaken = 0.0f;
			while (!testPing.isDone) {    //当网络没有联接时
				timeTaken += Time.deltaTime;  //计时器
						if (timeTaken > maxTime) {   //如果联接时间大于5秒
								Debug.Log("not connect");
								//暂停退出
								break;
						}
						yield return null;
				}
				if(timeTaken <= maxTime){   //如果进行到这里，说明网络联接正常
					Debug.Log("connect");
					break;     //跳出循环
				}

				yield return null;
			}
		}
}
