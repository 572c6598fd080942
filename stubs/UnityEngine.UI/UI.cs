// Stand-in for the engine's UI widgets. Nothing is drawn: a widget keeps what it would show, and a
// cross-fade sets the alpha that it shows at once.
using UnityEngine;

namespace UnityEngine.UI
{
	public class CanvasRenderer
	{
		private float alpha = 1f;

		public float GetAlpha()
		{
			return alpha;
		}

		public void SetAlpha(float alpha)
		{
			this.alpha = alpha;
		}
	}

	public class Graphic : Behaviour
	{
		public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			canvasRenderer.SetAlpha(alpha);
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		private float fill = 1f;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Scrollbar : Behaviour
	{
		private float position;

		public float value
		{
			get { return position; }
			set { position = Mathf.Clamp01(value); }
		}
	}
}
