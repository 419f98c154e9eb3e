using System.Collections;using System.Collections.Generic;using UnityEngine;public class B_DrivingController : MonoBehaviour{}
