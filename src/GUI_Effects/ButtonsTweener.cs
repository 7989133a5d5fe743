using System;
using UnityEngine;
namespace GUI_Effects
{
	
	public class ButtonsTweener	{
		private float _tweenValue; 
		private float _finalVolume;
		private bool _increased;
		private float _deltaTime;
		private MonoBehaviour _monoBeh ;
		private String _functName;
		
		public void startTween(float tweenValue,float finalVolume,float time, String functName, MonoBehaviour monoBeh )
		{			
			_monoBeh = monoBeh;
			_functName = functName;
			_tweenValue = tweenValue;
			_finalVolume = finalVolume;
			// Here this only marks motion: nonzero means moving. Equal start and end give zero, so
			// the callback never fires.
			_deltaTime = (_finalVolume - _tweenValue) / 60;
			if(_tweenValue > _finalVolume){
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
			// Each frame closes 4.2 × frame time of the gap, so the motion slows near the end. At
			// 60 fps a 600 gap first moves 42.
			_tweenValue = Mathf.Lerp(_tweenValue,_finalVolume, 4.2f * Time.deltaTime );
			// Rounding lets the tween stop within half a unit of the target.
			if( _increased && Math.Round(_tweenValue) >= _finalVolume){
				_deltaTime = 0;
				// The method is found by name on monoBeh, so it must keep that exact name.
				_monoBeh.Invoke(_functName,0);
			}
			if( !_increased && Math.Round(_tweenValue) <= _finalVolume){
				_deltaTime = 0;
				_monoBeh.Invoke(_functName,0);
			}

		}


		public delegate void Callback_Dlg(String functName,float time);

	}
}
