/*
 * Plays a DOTween punch on the target's scale, a shake by punch that settles back to the starting
 * scale, with timing, looping and update options from inspector fields. DoPlay builds a new
 * tweener, configures it, can reverse it with From, attaches onStart and onComplete, and then
 * plays it.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace GarleLin
{ 
    public class DOTweenTransformPunchScale : MonoBehaviour 
	{
		[SerializeField]
		private GameObject target;

		public Vector3 punch;

	    public float duration;
		public bool setSpeedBased;

		public int vibrato = 10;
		public float elasticity = 1.0f;
		public float startDelay;

		public bool playInReverse;
		public bool setReverseRelative;

		[System.Serializable]
		public class UpdateIntEvent:UnityEvent<int>{};

		public string id;
	    public Ease easeType;
	    public int loops;
	    public LoopType loopType;

	    public bool autoKillOnCompletion;
	    public bool recyclable;

		public UpdateType updateType;
		public bool isIndependentUpdate;

		private Tweener tweener;
		public UnityEvent onStart;
	    public UnityEvent onComplete;

		public void DoPlay()
	    {
			// vibrato sets how many times the scale oscillates, and elasticity sets how far it
			// swings back past the start on each rebound; the defaults are 10 and 1.
			tweener = target.transform.DOPunchScale (punch, duration, vibrato, elasticity);

			if (setSpeedBased) {
				tweener.SetSpeedBased ();	
			}

			tweener.SetId (id);
			tweener.SetDelay(startDelay);
			tweener.SetEase(easeType);
			tweener.SetLoops(loops, loopType);
			tweener.SetAutoKill(autoKillOnCompletion);
			tweener.SetRecyclable(recyclable);
			tweener.SetUpdate (updateType, isIndependentUpdate);

			if (playInReverse) {
			tweener.From (setReverseRelative);
			}

			if (onStart != null) tweener.OnStart (() => onStart.Invoke ());
			if (onComplete != null) tweener.OnComplete (() => onComplete.Invoke ());

			tweener.Play();
		}
	}
}
