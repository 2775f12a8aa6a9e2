/*
 * On Start, adds one processing task with its strength and weakness labels and a 50000–100000
 * reward range.
 */
using UnityEngine;

public class FactoryTask : TaskObject{
    void Start(){
        tasks.Add(new TaskData("Feldolgozás", "Fel kell dolgozni a nyersanyagokat.", new string[] { "Insomniás", "Nagyon insomniás", "Szuper insomniás"}, new string[] { "Narkolepsziás", "Nagyon narkolepsziás", "Szuper narkolepsziás"}, 50000, 100000));
    }
}
