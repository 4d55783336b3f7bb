using UnityEngine;

/// <summary>
/// E uses what the main camera looks at within 2 units. The collider's tag says what it is; any
/// other tag does nothing.
/// </summary>
public class Interaction : MonoBehaviour {
	GameObject mainCamera;

	// Use this for initialization
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	// LateUpdate, so that a script that takes E in its own Update (DoorTrigger getting out of the
	// car) does not see the same press as a use made here.
	void LateUpdate () {
		if(Input.GetKeyDown(KeyCode.E) && !GetComponent<Pause>().isPause) {
			RaycastHit hit;
			Ray ray = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 2f);
			if(Physics.Raycast(ray, out hit, 2f)) {
				GameObject obj = hit.collider.gameObject;
				switch(hit.collider.tag) {
					case "Money": obj.GetComponent<Money>().MoneyState(); break;
					case "Drawer": obj.GetComponent<Drawer>().DrawerState(); break;
					case "WaterTap": obj.GetComponent<WaterTap>().WaterJetState(); break;
					case "Screw": obj.GetComponent<Screw>().ScrewState(); break;
					case "FloppyDisk": obj.GetComponent<FloppyDisk>().FloppyDiskState(); break;
					case "MotelDoor": obj.GetComponent<MotelDoor>().MotelDoorState(); break;
					case "Door": obj.GetComponent<Door>().DoorState(); break;
					case "RollDoor": obj.GetComponent<RollDoor>().DoorState(); break;
					case "PissingMan": obj.GetComponent<PissingMan>().PissingManState(); break;
					case "PissingManCar": obj.GetComponent<PissingManCar>().PissingManCarState(); break;
					case "GunForSell": obj.GetComponent<GunForSell>().SellGun(); break;
					case "Chicken": obj.GetComponent<Chicken>().GetChicken(); break;
					case "Food": obj.GetComponent<Food>().Eat(); break;
					case "MWLeft": obj.GetComponent<MWLeft>().MWLeftState(); break;
					case "MWRight": obj.GetComponent<MWRight>().MWRightState(); break;
					case "MWPlay": obj.GetComponent<MWPlay>().MWPlayState(); break;
					case "MWStop": obj.GetComponent<MWStop>().MWStopState(); break;
					case "CarDoor": obj.GetComponent<DoorTrigger>().PlayerToCar(); break;
					case "MotelBed": GetComponent<Tasks>().Sleep(); break;
				}
			}
		}
	}
}
