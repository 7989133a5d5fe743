/*
 * Eases a single float from a start value toward a target and then calls a named method on a
 * MonoBehaviour through Invoke. startTween sets the values and direction, each Update call moves
 * the value a fixed share of the way toward the target, and getValue reads the current value for
 * drawing. _deltaTime acts as a moving flag: it is zero when the start equals the target, and it
 * is set to zero once the target is reached.
 */
using System;
using UnityEngine;
namespace GUI_Effects
{
	
	public class ButtonsTweener	{
		private float _tweenValue; 
		private float _finalValue;
		private bool _increased;
		private float _deltaTime;
		private MonoBehaviour _monoBeh ;
		private String _functName;
		
		public void startTween(float tweenValue,float finalValue,float time, String functName, MonoBehaviour monoBeh )
		{			
			_monoBeh = monoBeh;
			_functName = functName;
			_tweenValue = tweenValue;
			_finalValue = finalValue;
			// Only its zero or non-zero state is read later. Equal start and target give zero, so
			// Update never moves the value and the callback never fires.
			_deltaTime = (_finalValue - _tweenValue) / 60;
			if(_tweenValue > _finalValue){
				_increased = false;
			}else{
				_increased = true;
			}
		}
		public void clearValue()
		{
			_tweenValue = 0;
		}
		public float getValue()
		{
			return _tweenValue;
		}
		
		public bool isMoving(){
			if(_deltaTime == 0 ){
				return false;
			}else{
				return true;
			}
		}
		
		public void Update(){
			if( _deltaTime == 0 ){
				return;
			}
			// The step is a fraction 4.2 times the frame time of the remaining gap. From 0 toward
			// -600 at 60 fps the fraction is 0.07, so the first step reaches -42.
			_tweenValue = Mathf.Lerp(_tweenValue,_finalValue, 4.2f * Time.deltaTime );
			// Rounding lets the approach finish, since Lerp alone only closes the gap
			// asymptotically. Clearing _deltaTime stops the checks, so the callback runs once.
			if( _increased && Math.Round(_tweenValue) >= _finalValue){
				_deltaTime = 0;
				_monoBeh.Invoke(_functName,0);
			}
			if( !_increased && Math.Round(_tweenValue) <= _finalValue){
				_deltaTime = 0;
				_monoBeh.Invoke(_functName,0);
			}

		}


		public delegate void Callback_Dlg(String functName,float time);

	}
}
