/*
 * Records one layer turn: its case, its layer number, its direction flag, a direction vector and
 * the cubes it moves. reverseRotation builds the inverse record that undoes a recorded turn.
 * Instances are built with constructors and filled through setDirVect and setCubesToRot.
 */
using System.Collections.Generic;
using UnityEngine;
	
	//<summary> Data structure for rotation.
public class CubeRotation : MonoBehaviour
	{
		
		private  bool CubeRotDir;//<summary> rotDirection. clockwise or not. </summary>
		
		private  int CubeRCL;//<summary> rotation layer. </summary>
		
		//<summary> Type of roatation whether row, column, vertical levelRowLevel(RCL.Lev) or just row(RCL.Row)</summary>
		private  RotCase CubeRotCase;
		
		//<summary> Cube to rotate. </summary>
		private Vector3 directionVect;
		/// <summary>
		/// Cubes moved by this turn, keyed by int id.
		/// </summary>
		private Dictionary<int, GameObject> CubesToRot;

		public CubeRotation(RotCase rotCaseSet, int numberSet, bool rotDirectionSet){
			CubeRCL = numberSet;
			CubeRotCase = rotCaseSet;
			CubeRotDir = rotDirectionSet;
		}

		/// <summary>
		/// The copy takes the vector by value but shares the same dictionary instance as the
		/// source.
		/// </summary>
		public CubeRotation(CubeRotation cubeRotation) {
			CubeRCL = cubeRotation.CubeRCL;
			CubeRotCase = cubeRotation.CubeRotCase;
			CubeRotDir = cubeRotation.CubeRotDir;

			directionVect = new Vector3(cubeRotation.directionVect.x,cubeRotation.directionVect.y, cubeRotation.directionVect.z);
			CubesToRot = cubeRotation.CubesToRot;
		}

		public void setDirVect(Vector3 dirVect) {
			directionVect = dirVect;
		}
		public void setCubesToRot(Dictionary<int,GameObject> CubesToRotSet) {
			// Takes a shallow copy, so later edits to the caller's dictionary don't change this
			// record. The GameObjects themselves are still shared.
			CubesToRot = new Dictionary<int, GameObject>(CubesToRotSet);
		}

		public bool getDir(){
			return CubeRotDir;
		}
		public Vector3 getDirVect(){
			return directionVect;
		}

		public int getNumb() {
			return CubeRCL;
		}
		public RotCase getRotCase() {
			return CubeRotCase;
		}
		public Dictionary<int, GameObject> getCubesToRot() {
			return CubesToRot;
		}

		public override string ToString() {
			return "[CubeRotDir=" + CubeRotDir + ", CubeRCL=" + CubeRCL + ", CubeRotCase=" + CubeRotCase
				+ ", directionVect=" + directionVect + ", CubesToRot=" + CubesToRot;
	}

		/// <summary>
		/// Keeps the case and layer, flips the direction flag and negates the vector. For example,
		/// (0,1,0) becomes (0,-1,0). The inverse shares this record's cube dictionary.
		/// </summary>
		public CubeRotation reverseRotation() {
			print("reverse rotation function");
			CubeRotation cubeRotation = new CubeRotation(CubeRotCase,CubeRCL,!CubeRotDir);
			cubeRotation.setDirVect(new Vector3(-directionVect.x, -directionVect.y, -directionVect.z));
			cubeRotation.CubesToRot = CubesToRot;
		return cubeRotation;
		}
	
	}
