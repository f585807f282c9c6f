using System.Collections.Generic;

namespace RALNEZO
{
	/// <summary>
	/// The story talk of the stage about to be played. Setting Scenario (the stage's row, or null
	/// for a stage already played) turns the process on or off; the tutorial manager shows the
	/// current talk and, when the player has read it, moves on with CheckToNext until Next is null.
	/// A tutorial that is still running switches it off.
	/// </summary>
	public class ScenarioProcess
	{
		List<Content.Flyweight.Scenario> chain = new List<Content.Flyweight.Scenario>();
		int index = 0;

		public bool IsEnable { get; set; }

		/// <summary>
		/// The talk shown now; null when there is none.
		/// </summary>
		public Content.Flyweight.Scenario Scenario
		{
			get { return ( index < chain.Count ) ? chain[index] : null; }
			set
			{
				chain.Clear();
				index = 0;
				if( null != value )
				{
					chain.Add( value );
				}
				IsEnable = ( null != value );
			}
		}

		/// <summary>
		/// The talk after the current one; null at the last.
		/// </summary>
		public Content.Flyweight.Scenario Next
		{
			get { return ( index + 1 < chain.Count ) ? chain[index + 1] : null; }
		}

		public string ID
		{
			get { return ( null == Scenario ) ? string.Empty : Scenario.ID; }
		}

		public bool CompareID( string id )
		{
			return IsEnable && null != Scenario && Scenario.ID == id;
		}

		public void CheckToNext()
		{
			if( index < chain.Count ) ++index;
		}
	}
}
