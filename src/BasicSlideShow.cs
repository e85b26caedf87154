/*
 * Runs a sprite carousel of four Image slots around a large preview. Next and Back shift the
 * index, then Update animates the slots for one second and swaps their references so each slot
 * keeps its role. The main index wraps at both ends, and next and back are its neighbours. Calls
 * made while an animation is pending or running are ignored, so only one shift runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BasicSlideShow : MonoBehaviour
{
	public Color TEMPLE_COLOR;
	public Color NORMAL_COLOR;
	public Vector3 TEMPLE_BACK_POS = new Vector3(-80, 80, 0);
	public Vector3 TEMPLE_NEXT_POS = new Vector3(80,80,0);
	public Image mainBig;
	public Image mainSmall;
	public Image nextImg;
	public Image backImg;
	public Image templeImg;
	/// <summary>
	/// Index of the sprite shown in the main slots; the main property wraps it into 0 to Count-1.
	/// </summary>
	public int _main = 0;
	private int main{
		get{ return _main;}
		set{ 
			// Wraps by one step only: with 3 sprites, setting 3 gives 0 and -1 gives 2, and other
			// values are stored as they are.
			if (value == this.sprites.Count) {
				_main = 0;
			} else if(value == -1){
                _main = this.sprites.Count - 1;
			}
			else {
				_main = value;
			}
		}
	}
	/// <summary>
	/// The sprite before main, wrapping to the last: with 3 sprites and main 0 this is 2.
	/// </summary>
	private int next
	{
		get
		{
			if (main > 0)
			{
                return main - 1;
			}
			else
			{
                return this.sprites.Count-1;
			}
		}
    }
    /// <summary>
    /// The sprite after main, wrapping to the first: with 3 sprites and main 2 this is 0.
    /// </summary>
    private int back
    {
        get
        {
            if (main == this.sprites.Count-1)
            {
                return 0;
            }
            else
            {
                return main + 1;
            }
        }
    }

	public List<Sprite> sprites = new List<Sprite>() { };

	
	
	private bool isBusy = false;
	private bool isWork = false;
	Vector3 mainGo = new Vector3(0,0,0);
	Vector3 nextGo = new Vector3(0,0,0);
	Vector3 backGo = new Vector3(0,0,0);
	Vector3 templeGo = new Vector3(0,0,0);
	int lastType;
	
	
	void Start()
	{
		
		SetImages();
	}
	
	void Update()
	{
		
		if (isBusy)
		{
			// One second of animation; the swap below runs when this reaches zero.
			timer = 1;
			// The spare slot shows the sprite that enters from the side, read after main has
			// already moved.
			templeImg.sprite = this.sprites[lastType == 1 ? next : back];
			
			templeImg.color = NORMAL_COLOR;

			switch (lastType)
			{
                case 1:
                    backImg.color = TEMPLE_COLOR;
				templeImg.transform.position = nextImg.transform.position + TEMPLE_NEXT_POS;
					
					templeGo = nextImg.transform.position + new Vector3(-1, -1);
					nextGo = mainSmall.transform.position + new Vector3(-1, -1);
					
					mainGo = backImg.transform.position + new Vector3(-1, -1);
					backGo = backImg.transform.position + new Vector3(-80, 80, 0);


					break;
				case -1:
                    nextImg.color = TEMPLE_COLOR;
                    
                    templeImg.transform.position = backImg.transform.position + TEMPLE_BACK_POS;
					
					templeGo = backImg.transform.position + new Vector3(1, 1);
                    nextGo = nextImg.transform.position + new Vector3(80, 80, 0);

                    mainGo = nextImg.transform.position + new Vector3(-1, -1);
					backGo = mainSmall.transform.position + new Vector3(1, 1);

					break;
			
			}

			isWork = true;
			isBusy = false;
		}
		
		
		if (isWork)
		{
			// Each slot covers a deltaTime*4 share of its remaining distance per frame, so it
			// eases toward the target rather than arriving at a set time.
			templeImg.transform.position = Vector3.Slerp(templeImg.transform.position, templeGo, Time.deltaTime * 4);
			nextImg.transform.position = Vector3.Slerp(nextImg.transform.position, nextGo, Time.deltaTime * 4);
			mainSmall.transform.position = Vector3.Slerp(mainSmall.transform.position, mainGo, Time.deltaTime * 4);
			backImg.transform.position = Vector3.Slerp(backImg.transform.position, backGo, Time.deltaTime * 4);
			
			
			
			timer -= Time.deltaTime;

			if (timer <= 0 )
			{
				// Captures the four references before reassigning, so each slot field can take
				// another field's old Image; for Next the outgoing back Image becomes the spare.
				Image[] images = { templeImg, nextImg, mainSmall, backImg };
				switch (lastType)
				{
                    case 1:
                       
                        nextImg = images[0];
						nextImg.name = "Next";
						
						mainSmall = images[1];
						mainSmall.name = "MainSmall";
						
						backImg = images[2];
						backImg.name = "Back";
						
						templeImg = images[3];
						templeImg.name = "Temple";
						
						mainBig.sprite = mainSmall.sprite;
						break;
					case -1:
						
						nextImg = images[2];
						nextImg.name = "Next";
						
						mainSmall = images[3];
						mainSmall.name = "MainSmall";

						backImg = images[0];
						backImg.name = "Back";
						
						templeImg = images[1];
						templeImg.name = "Temple";
						
						mainBig.sprite = mainSmall.sprite;
						break;
				
				}



				isWork = false;
			}
		}
		
	}
	
	
	private void SetImages()
	{
		mainSmall.sprite = sprites[main];
		mainBig.sprite = sprites[main];
		backImg.sprite = sprites[back];
		nextImg.sprite = sprites[next];
	}
	
	private void SetImagesWithAnimation(int type)
	{
		isBusy = true;
		lastType = type;
	}
	
	
	
	private float timer;
	
	public void Next()
	{
		if (isBusy || isWork)
		{
			return;
		}
		main--;
		SetImagesWithAnimation(1);
	}
	public void Back()
	{
		if (isBusy || isWork)
		{
			return;
		}
		main++;
		SetImagesWithAnimation(-1);
	}
	
}
