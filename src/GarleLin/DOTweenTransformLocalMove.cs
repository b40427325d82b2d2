/*
 * Moves the target object's local position toward to with DOTween, taking every tween option from
 * inspector fields. DoPlay builds the tweener and then applies, in order, speed basis, relativity,
 * id, delay, ease, loops, kill and recycle settings, and update mode. It can reverse the tween
 * with From, wires the two UnityEvents and plays it.
 */
using UnityEngine;
using DG.Tweening;

namespace GarleLin
{ 
    public class DOTweenTransformLocalMove : MonoBehaviour 
	{
		[SerializeField]
		public GameObject target;

		public Vector3 to;
		public bool setRelative;
		public bool snapping;

	    public float duration;
		public bool setSpeedBased;

		public float startDelay;

		public bool playInReverse;
		public bool setReverseRelative;

		public UnityEngine.Events.UnityEvent OnStart;
		public UnityEngine.Events.UnityEvent OnComplete;

		public bool finishImmediately = false;
			
		public string id;
	    public Ease easeType;
	    public int loops;
	    public LoopType loopType;

	    public bool autoKillOnCompletion;
	    public bool recyclable;

		public UpdateType updateType;
		public bool isIndependentUpdate;

	    public bool debugThis;

		private Tweener tweener;

		public void Reset ()
		{
			
		}

		public void DoPlay()
	    {
			// snapping makes DOTween round the moved position to whole numbers.
			tweener = target.transform.DOLocalMove (to, duration, snapping);

			if (setSpeedBased) {
				tweener.SetSpeedBased ();	
			}

			tweener.SetRelative (setRelative);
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

			// Each event is invoked through a lambda at fire time, so listeners added to it later
			// still run.
			if (OnStart != null) tweener.OnStart (() => OnStart.Invoke ());
			if (OnComplete != null) tweener.OnComplete (() => OnComplete.Invoke ());

			tweener.Play();
		}

	}
}
