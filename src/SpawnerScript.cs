using UnityEngine;

/// <summary>
/// Waves start every 20 seconds, each raising perWave by two; spawning then ticks every cd seconds
/// until i exceeds perWave*2, when next() readies the next wave: n up, i and perWave back to 0 and
/// a tick every frame.
/// </summary>
public class SpawnerScript : MonoBehaviour
{
    public Transform point;
	public Transform target;
	float time= 0.1f,cd=0.1f;
	public int perWave = 3,h;
	int i=0, n=0;
	public float waveCD;
	float waveCDTotal=20; 
	bool spawnb;
	public float f;

	void Start(){}

	void next(){n++; cd = 0.001f; i=0;perWave = 0;}
	void spawn(int model){
		Instantiate(target,transform.position + new Vector3(Random.Range(0,point.position.x),0,Random.Range(0,point.position.z)),Quaternion.identity).GetComponent<EnemyScript>().changeModel(model);

	}
	
	void Update () {
		waveCD+=Time.deltaTime;
		time+= Time.deltaTime;
		if(time>cd&&spawnb){
			time=0;
			// With n at 0 the product is 0, so kind 0 spawns each tick; kinds 1 and 2 need n above
			// 3 and 6.
			if(perWave*n%2==0){spawn(0);}
			if(perWave*n%3==0&&n>3){spawn(1);}
			if(perWave*n%5==0&&n>6){spawn(2);}
			i++;
		}
		if (i>perWave*2){spawnb=false;next();} 
		if(waveCD>waveCDTotal){
			perWave+=2;
			waveCD=0;
			spawnb=true;
			f++;}
	}
}
