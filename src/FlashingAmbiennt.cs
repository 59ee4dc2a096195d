/*
 * Drives RenderSettings.ambientLight. When UsingFlashingAmbient is set, Update ping-pongs the
 * light through the Ambient gradient while isAnimated is true. Flash sets FlashColor, pauses the
 * gradient and fades back to DefaultAmbient over 0.1 s, then resumes the gradient if it had run
 * before.
 */
using UnityEngine.UI; // Required for UI Elements
using UnityEngine;


public class FlashingAmbiennt : MonoBehaviour {

	public bool UsingFlashingAmbient;

	public Gradient Ambient;
	private bool HasShot;
    [ColorUsage(false, true, 0.5f, 5f, 1f, 1f)]
	public Color FlashColor = Color.white;
    [ColorUsage(false, true, 0.5f, 5f, 1f, 1f)]
    public Color DefaultAmbient;
	public bool isAnimated;
	private bool WasAnimated;
	public float Speed = 1;

	private float FlashFalloff;
	private float FlashTime;
	private float FlashProgress;
	
	private bool DoFlash;
	private bool isFlashing;
	private bool FlashFade;
	private float time;



    void Awake()
	{
		RenderSettings.ambientLight = DefaultAmbient;

		if (UsingFlashingAmbient == false)
		{
			RenderSettings.ambientLight = DefaultAmbient;
		}
	}

	

	void Update ()
	{
		if (UsingFlashingAmbient == true)
		{
			if (isAnimated == true)
			{
				WasAnimated = true;
				// PingPong runs 0 to 1 and back, so with Speed 2 one sweep across the gradient
				// takes 2 seconds.
				float lerp = Mathf.PingPong(Time.time / Speed, 1);
				RenderSettings.ambientLight = Ambient.Evaluate(lerp);
				
			}


			if (FlashFade == true)
			{
				time += Time.deltaTime;
				// The fade length is fixed at 0.1 s, so after 0.05 s the light is halfway between
				// the flash colour and the default.
				FlashProgress = time/0.1f;

				RenderSettings.ambientLight = Color.Lerp(FlashColor, DefaultAmbient, FlashProgress);

				if (FlashProgress >= 1)
					{
						FlashFade = false;
						time = 0;
						FlashProgress = 0;

						if (WasAnimated == true)
						{
							isAnimated = true;
						}
					}

			}

			
		}
	}

	public void Flash()

	{
		if (isAnimated == true)
		{
			// Captures the current gradient colour so the fade returns to where the animation was.
			DefaultAmbient = RenderSettings.ambientLight;
		}



		isAnimated = false;
			

			if (UsingFlashingAmbient == true)
			{
				RenderSettings.ambientLight = FlashColor;


				ResetAmbient();
			}
	}

	public void ResetAmbient()
	{
		FlashFalloff = 1;
		FlashProgress = 0;
		time = 0;
		isAnimated = false;

		if (FlashFade == false)
		{
			FlashFade = true;
		}
		
	}

	public void ResetFlashFade()
	{
		FlashFade = false;
		FlashProgress = 0;
	}
}
