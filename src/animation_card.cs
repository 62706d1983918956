/*
 * Plays a card's reveal once each time its front becomes visible. While the first child's renderer
 * is on, particles and the position and rotation tweens start once and the flipbook is turned on;
 * when the renderer goes off, the flipbook is turned off and the reveal is rearmed.
 */
using UnityEngine;

public class animation_card : MonoBehaviour {

	/* 界面上的3D卡片下面的Quad（也就是front）*/
	public Transform card_front;
	/*卡片解锁的標誌*/
	public bool is_unlcoked;
	/// <summary>
	/// Keeps the reset from running every frame while the front stays hidden.
	/// </summary>
	private bool _reset;
	/// <summary>
	/// Keeps the tweens from restarting every frame while the front stays visible.
	/// </summary>
	private bool _played;
	private Vector3 initia_pos;

	void Start () {
			//一開始先不重設動畫
			_reset = false;
			//一開始卡片的動效還沒有被播出
			_played = false;
		is_unlcoked = false;

			//一開始將3D卡片下面的Quad（也就是front）指派到我們希望的那個前面的貌似是正方形的Quad那
			card_front = gameObject.transform.GetChild (0);

			//一開始把初始位置鎖定在front現在在的位置
			initia_pos = card_front.transform.position;
	}

	void Update (){

			//檢查3D卡片下面的Quad（也就是front）渲染是否可用（是否被隱藏）
			if(card_front.GetComponent <Renderer>().enabled){
				play_animation ();
				_reset = false;

			}//如果front是被隱藏的
			else if (!_reset) {
				Debug.Log("DISAPPPEAR");
				reset_animation();
			}

	}
	
	private void play_animation () {

			//檢查動畫是否已經被播出過了
			if (!_played) {

					//檢查Quad的渲染是否可用==是否可見
					if (card_front.GetComponent <Renderer>().enabled) {

						//然後將子物件全部尋找出來崩以陣列存起來
						ParticleSystem[] _Particles_Child = card_front.GetComponentsInChildren<ParticleSystem>();

					foreach (ParticleSystem part in _Particles_Child) {
						part.Play ();

					}
			}

				//為Quad（也就是front）寫入position
				card_front.GetComponent<TweenPosition>().from = new Vector3(0.0f,2.44f,-0.1f);
				card_front.GetComponent<TweenPosition>().to= new Vector3(0.0f,0.86f,-0.1f);

				// If the parent is tagged "Collected", the first reveal skips the rotation reset
				// and sets is_unlcoked; later reveals, and cards without the tag, restart the
				// rotation from its beginning.
				if(card_front.transform.parent.tag != "Collected" || is_unlcoked==true){
						card_front.GetComponent<TweenRotation>().ResetToBeginning();
				}else{
						is_unlcoked =true;
				}
				//初始化前面的表層（也就是Quad）的動效狀態
				card_front.GetComponent<TweenPosition>().ResetToBeginning();
				card_front.GetComponent<TweenScale>().ResetToBeginning();

				//一切準備好之後，開始播動畫
				card_front.GetComponent<TweenPosition>().delay = 0f;
				card_front.GetComponent<TweenPosition>().PlayForward();
				card_front.GetComponent<TweenRotation>().PlayForward();

				//播完後，我們知道播過了，記錄狀態
				_played = true;

			//如果有播過的話
		}else{

		}
			// Runs on every visible frame, whether or not the reveal has already played.
			card_front.GetComponent<TextureAnimated>().enabled = true;

	}


	 //public方法，reset animation（給其他指令碼呼叫）
	public void reset_animation(){
			// Public, so other scripts can rearm the reveal; is_unlcoked is left unchanged.
			card_front.GetComponent<TextureAnimated>().enabled = false;

			_reset = true;
			_played = false;
	}

}
