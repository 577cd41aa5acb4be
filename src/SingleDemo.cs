/*
 * Drives a model viewer: OnGUI buttons toggle spinning, swap between two materials and cross-fade
 * named animation clips, while Update turns T about its y axis by mouse drag or, when spin is on,
 * at speed.
 */
using UnityEngine;

public class SingleDemo : MonoBehaviour {
	
	public float speed = 10;
	public float size = 1;
	public Transform T;
	public int curmat;
	bool spin;
	Camera cam;
	public Animation anim;
	public Material[] Mat;
	public Renderer mesh;

	void  Start (){
		cam = Camera.main;
		spin = false;
		transform.localScale = new Vector3(size, size, size);
	}

	void  OnGUI (){
		if(GUI.Button(new Rect(20, 20, 100, 40), "Spin")){
			spin = ! spin;
			T.eulerAngles = Vector3.zero;
		}

		if(GUI.Button(new Rect(20, 60, 100, 40), "Change Mat")){
			// Flips between Mat[0] and Mat[1]; any other starting curmat also goes to 0, so Mat
			// needs at least two entries.
			if (curmat == 0) {
				curmat = 1;
			} else {
				curmat = 0;
			}
			mesh.material = Mat[curmat];
		}
		if(GUI.Button(new Rect(150, 20, 100, 40), "idle"))
			anim.CrossFade("idle",0.3f);

		if(GUI.Button(new Rect(250, 20, 100, 40), "walk"))
			anim.CrossFade("walk",0.3f);

		if(GUI.Button(new Rect(350, 20, 100, 40), "run"))
			anim.CrossFade("run",0.3f);

		if(GUI.Button(new Rect(450, 20, 100, 40), "hit01")){
			anim.CrossFade("hit",0.1f);
			// CompleteOthers makes idle start only after the hit clip finishes, so the model
			// returns to idle.
			anim.CrossFadeQueued("idle",0.3f,QueueMode.CompleteOthers);
		}

		if(GUI.Button(new Rect(550, 20, 100, 40), "Activate")){
			anim.Play("activate");
			anim.CrossFadeQueued("idle",0.3f,QueueMode.CompleteOthers);
		}

		if(GUI.Button(new Rect(650, 20, 100, 40), "attack01")){
			anim.CrossFade("attack01",0.1f);
			anim.CrossFadeQueued("idle",0.3f,QueueMode.CompleteOthers);
		}

		if(GUI.Button(new Rect(650, 60, 100, 40), "attack02")){
			anim.CrossFade("attack02",0.1f);
			anim.CrossFadeQueued("idle",0.3f,QueueMode.CompleteOthers);
		}

		if(GUI.Button(new Rect(750, 20, 100, 40), "die01")){
			anim.CrossFade("die",0.3f);
		}
	}

	void  Update (){
		if(Input.GetMouseButton(0)){
			// Holding the left button turns T by -2 degrees per unit of horizontal mouse movement,
			// whether or not spin is on.
			T.eulerAngles = new Vector3(T.eulerAngles.x, T.eulerAngles.y + Input.GetAxis("Mouse X") * -2, T.eulerAngles.z);
		}

		if(!spin)
			return;
		
		T.eulerAngles = new Vector3(T.eulerAngles.x, T.eulerAngles.y + speed * Time.deltaTime, T.eulerAngles.z);
	}
}
