/*
 * A ship object set up as VR Training, size 3, room type 4.
 */
using UnityEngine;
using Globals;

namespace shipObjects
{
	public class vr_training : ship_object
	{

		public vr_training ()
		{
			setSize(3);
			roomType = 4;
			objectType = ObjectList.ObjectTypes.VR_TRAINING;
			name = "VR Training";
		}
	}
}
