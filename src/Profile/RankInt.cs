/*
 * Caches a rank and a target ID with its name for one owner. getRank and getTargetID throw while
 * their value is still 0, as it is after construction, so setRank and setNewTargetID must first
 * run with nonzero values; the target name has no such check.
 */
using System;

namespace Profile {

	public class RankInt {

		private string _owner;
		
		private long _targetID;
		
		private int  _rank;

		private string _testTargetName;
		
		public RankInt(string owner){
			_owner    = owner;
			_targetID = 0;
			_rank     = 0;
		}
		
		public void setNewOwner( string owner){
			_owner = owner;
		}
		
		public void setRank(int rank){
			_rank = rank;
		}
		
		public void setNewTargetID( long targetID , string testTargetName){
			_targetID = targetID;
			_testTargetName = testTargetName;
		}
		
		public int getRank(){
			if(_rank == 0){
				throw new Exception("Rank cashe =0 (( "+_owner);
			}
			return _rank;
		}

		public string getTargetName() {
			return _testTargetName;
		}
		
		public long getTargetID(){
			if(_targetID == 0){
			   throw new Exception("TargetID cashe =0 ((");
			}
			return _targetID;
		}

		public string getOwner() {
			return _owner;
		}
	}
}
