/*
 * Gives its GameObject the fixed name SendToFlashScript when it starts.
 */
using UnityEngine;

namespace TorriRo
{
	public class SendToFlashScript : MonoBehaviour
	{
		public System.Object responder;
		
		void Start()
		{
			gameObject.name = "SendToFlashScript";
		}

		void SetResponder(System.Object o)
		{

		}

		public void OpenBox10()
		{

		}
	}
}
