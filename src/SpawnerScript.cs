using UnityEngine;

/// <summary>
/// Waves start every 20 seconds, each raising perWave by two; spawning then ticks every cd seconds
/// until spawnTicks exceeds perWave*2, when next() readies the next wave: wavesDone up, spawnTicks
/// and perWave back to 0 and a tick every frame.
/// </summary>
public class SpawnerScript : MonoBehaviour
{
    public Transform point;
	public Transform target;
	float time= 0.1f,cd=0.1f;
	public int perWave = 3,h;
	int spawnTicks=0, wavesDone=0;
	public float waveCD;
	float waveCDTotal=20; 
	bool spawning;
	public float f;

	void Start(){}

	void next(){wavesDone++; cd = 0.001f; spawnTicks=0;perWave = 0;}
	void spawn(int model){
		Instantiate(target,transform.position + new Vector3(Random.Range(0,point.position.x),0,Random.Range(0,point.position.z)),Quaternion.identity).GetComponent<EnemyScript>().changeModel(model);

	}
	
	void Update () {
		waveCD+=Time.deltaTime;
		time+= Time.deltaTime;
		if(time>cd&&spawning){
			time=0;
			// With wavesDone at 0 the product is 0, so kind 0 spawns each tick; kinds 1 and 2 need
			// wavesDone above 3 and 6.
			if(perWave*wavesDone%2==0){spawn(0);}
			if(perWave*wavesDone%3==0&&wavesDone>3){spawn(1);}
			if(perWave*wavesDone%5==0&&wavesDone>6){spawn(2);}
			spawnTicks++;
		}
		if (spawnTicks>perWave*2){spawning=false;next();} 
		if(waveCD>waveCDTotal){
			perWave+=2;
			waveCD=0;
			spawning=true;
			f++;}
	}
}
