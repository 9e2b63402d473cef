/*
 * Splash screen that fades out three CanvasGroups on a timer and then loads the "Start" scene.
 * "baohu" fades from the start, "yongqi" after 2 seconds, and the logo after 5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
/*
 * UILoading logo界面 
 */

public class UILoading : MonoBehaviour {
	CanvasGroup m_Content;  //渐入图片标签 logo图片
	CanvasGroup m_yongqi;  	//渐入图片标签 yongqi图片
	CanvasGroup m_baohu;  	//渐入图片标签 baohu图片
	float time = 1.0f;
	
	void Start () {
		//获取标签
		m_Content = transform.Find("logo").GetComponent<CanvasGroup>();
		m_yongqi = transform.Find("yongqi").GetComponent<CanvasGroup>();
		m_baohu = transform.Find("baohu").GetComponent<CanvasGroup>();
		Invoke("load2", 2f);
		StartCoroutine (BaoHu());
		
	}
	
	void load2() {
		Invoke("load3", 3f);
		StartCoroutine (YongqiImage());
	}
	
	void load3() {
		StartCoroutine (TotateImage());
	}
	
	//渐出功能
	IEnumerator BaoHu(){
		// Starts at 2 and drops 0.016 every 0.016 seconds, so about 125 steps, roughly 2 seconds.
		float alpha = 2f;
		while(alpha > 0) {
			alpha -= 0.016f;
			m_baohu.alpha = alpha;
			yield return new WaitForSeconds(0.016f);
		}
	}
	
	//渐出功能
	IEnumerator YongqiImage(){
		// Starts at 3, about 188 steps, so roughly 3 seconds.
		float alpha = 3f;
		while(alpha > 0) {
			alpha -= 0.016f;
			m_yongqi.alpha = alpha;
			yield return new WaitForSeconds(0.016f);
		}
	}
	//渐出功能 执行完渐出功能之后跳转Start场景
	IEnumerator TotateImage(){
		// Starts at 1.0 and drops 0.05 per step, so about 20 steps, roughly 1 second, before the
		// scene loads.
		while(time > 0){
			time -= 0.05f;
			m_Content.alpha = time;
			yield return new WaitForSeconds(0.05f);
		}
		SceneManager.LoadScene("Start");
	}
}
