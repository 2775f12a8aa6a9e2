/*
 * Task giver whose Start fills the inherited tasks list with one entry, built from a title, a
 * description, two label lists and two amounts; SetTask draws from that list.
 */
using UnityEngine;

public class ShopTask : TaskObject
{
    private void Start()
    {
        tasks.Add(
            new TaskData(
                "Eladás",
         "El kell adni azokat a dolgokat, amiket el kell adni.",
                new string[] { "Introvertált", "Szuper introvertált", "Nagyon introvertált" },
                new string[] { "Extrovertált", "Nagyon extrovertált", "Szuper extrovertált"},
                50_000,
                100_000
                )
            );
    }
}
