/*
 * Moves a set of pooled car meshes across one cell in a loop. OnConstruct must run first: it takes
 * the meshes from PoolingManager, turns them to match the cell's direction and spaces them evenly
 * along the path. Each OnUpdate call advances every car's timer and places the car with
 * SetCarPosition. OnDestroy, which Unity also calls when the component is destroyed, returns the
 * meshes to the pool.
 */
using UnityEngine;

public class CarSceneryObjectManager : MonoBehaviour{
	public GameObject CarMeshPrefab;
	
	private CarSceneryObject[] m_CarMeshes;
	private stCell CurrentCell;
	
	//--------------------------------------------------------
	public void OnConstruct(int numCars, stCell cell){
		CurrentCell = cell;
		m_CarMeshes = new CarSceneryObject[numCars];
		for(int i = 0; i < numCars; i++){
			m_CarMeshes[i] = new CarSceneryObject(PoolingManager.Create(CarMeshPrefab));
			// At 0.3 timer units per second, one crossing takes about 3.3 seconds.
			m_CarMeshes[i].Speed = 0.3f;
			
			switch(cell.CellDirection)
			{
				case enCellDir.North:
					m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0, 270, 0);
					break;
				case enCellDir.South:
					m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0, 270, 0);
					break;
				case enCellDir.East:
					m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0, 180, 0);
					break;
				case enCellDir.West:
					m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0, 180, 0);
					break;
			}

			// The start times are staggered so the cars are spread along the path. With 4 cars the
			// timers start at 0, 0.25, 0.5 and 0.75.
			m_CarMeshes[i].Timer = i * (1.0f / numCars);
		}		
		
		// Places the cars at once, so they do not wait for the first external update.
		OnUpdate();
	}
	
	//--------------------------------------------------------
	public void OnUpdate(){
		if(m_CarMeshes != null){
			for(int i = 0; i < m_CarMeshes.Length; i++){
				CarSceneryObject car = m_CarMeshes[i];
				car.Timer += car.Speed * Time.deltaTime;
				SetCarPosition(car);

				// The car is placed before its timer wraps, so it reaches the far end and then
				// jumps back to the start. Any overshoot past 1 is dropped.
				if(car.Timer >= 1.0f){
					car.Timer = 0.0f;
				}
			}
		}
	}
	
	//--------------------------------------------------------
	public void OnDestroy(){
		if(m_CarMeshes != null){
			for(int i = 0; i < m_CarMeshes.Length; i++){
				PoolingManager.Recycle(m_CarMeshes[i].Mesh);
				m_CarMeshes[i] = null;
			}
			m_CarMeshes = null;
		}
	}
	
	//--------------------------------------------------------
	private void SetCarPosition(CarSceneryObject car){
		Vector3 carPosition = CurrentCell.CellPosition;
		// Maps the timer from 0..1 to an offset of -3..+3 from the cell centre. For example, a
		// timer of 0.5 gives offset 0.
		float offset = (car.Timer * 6.0f) - 3;
		// North and South cells move the car along x; East and West cells move it along z.
		switch(CurrentCell.CellDirection)
		{
			case enCellDir.North:
				carPosition.x += offset;
				break;
			case enCellDir.South:
				carPosition.x += offset;
				break;
			case enCellDir.East:
				carPosition.z += offset;
				break;
			case enCellDir.West:
				carPosition.z += offset;
				break;
		}
		
		car.Mesh.transform.position = carPosition;
	}
}
