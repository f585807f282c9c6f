/*
 * Abstract base for the preference blocks. It holds a WhoOverrideThis label and virtual Init and
 * Extract hooks that do nothing, so subclasses override only what they need.
 */
using UnityEngine;

namespace RALNEZO
{
	public abstract class IPreference
	{
		
		private string whoOverridThis = string.Empty;
		
		protected IPreference (){
		}
		
		public string WhoOverrideThis 
		{
			get { return whoOverridThis; }
			set { whoOverridThis = value; }
		}
		
		public virtual void Init (){
		}
		
		public virtual void Extract (RALNEZO.Content.Instance.IStage instance) {
		}
		
	}
}
