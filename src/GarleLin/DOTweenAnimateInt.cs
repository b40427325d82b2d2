/*
 * Tweens the integer field variable toward to with DOTween, using settings from inspector fields,
 * and reports each step through onUpdate as an int. DoPlay(from, to) sets both endpoints and then
 * calls DoPlay(), which builds, configures and starts a fresh tweener.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using DG.Tweening.Core;

namespace GarleLin
{ 
    public class DOTweenAnimateInt : MonoBehaviour 
	{
		public int variable;
		public int to;
		public bool setRelative;

	    public float duration;
		public bool setSpeedBased;

		public float startDelay;

		public bool playInReverse;
		public bool setReverseRelative;

		public string id;
	    public Ease easeType;
	    public int loops;
	    public LoopType loopType;

	    public bool autoKillOnCompletion;
	    public bool recyclable;

		public UpdateType updateType;
		public bool isIndependentUpdate;

		[System.Serializable]
		public class UpdateIntEvent:UnityEvent<int>{};

		/// <summary>
		/// Holds only the most recently started tweener, so the next DoPlay can kill it.
		/// </summary>
		private Tweener tweener;
		public UnityEvent onStart;
	    public UnityEvent onComplete;
	    public UpdateIntEvent onUpdate;

		public void DoPlay(int fromValue, int toValue)
		{
			variable = fromValue;
			to = toValue;
			DoPlay();
		}

		public void DoPlay()
	    {
			// A new tweener is made on every call, and the field keeps only the latest, so the
			// earlier one is killed first rather than left running alongside it.
			if (tweener != null) tweener.Kill();
			// The getter and setter closures let DOTween write interpolated values straight into
			// variable.
			tweener = DOTween.To (() => variable, x => variable = x, to, duration);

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

			// From reverses the direction, so the tween starts at to and ends at the value
			// variable held before.
			if (playInReverse) {
			tweener.From (setReverseRelative);
			}

			if (onStart != null) tweener.OnStart (() => onStart.Invoke ());
		    // onUpdate receives variable after DOTween has written the new step into it.
		    if (onUpdate != null) tweener.OnUpdate (() => onUpdate.Invoke (variable));
		    if (onComplete != null) tweener.OnComplete (() => onComplete.Invoke ());

			tweener.Play();
		}

	}
}
