/*
 * A lookup table of 48 roster entries held in three parallel arrays: name, description and point
 * label. One index reads the same entry from every array. Callers pass the index to the three
 * accessors separately, so each array must keep the same order and length. The last six entries
 * are placeholders whose name and description are both "Soon Come". Those entries still carry
 * point labels.
 */
using UnityEngine;

public class MansCharacterDetails : MonoBehaviour
{
    /// <summary>
    /// Index i here belongs with index i in the description and point arrays. Inserting or removing
    /// an entry means editing all three at the same place. Some names keep leading or trailing
    /// spaces, and these are returned exactly as written.
    /// </summary>
    string[] charNames = new string[] {
        "Sonny Holiday",
        "Ol’ Zaggai",
        "Reggie Brown",
        "Pinky",
        "Sylvester Stringvest",
        "Mr. Chang",
        "Patricia Chang",
        "White Yardie",
        "Chef Dixon",
        "Lloyd Lovel",
        "Brian San Dal",
        "Crossy Chicken",
        "Officer B. Woydem",
        "Tanisha Henry",
        "Vado",
        "Shirley Altieri",
        "Mitsy-Anne Palmer",
        "Vibes",
        "Delroy D’ Silva",
        "Neil Goater",
        "Lequisha Henry",
        "Shelly-Anne Kingston",
        "Officer P. A. Gunn",
        "Richie Ryder",
        "Rufus Bacari",
        "Ray Robinson",
        "Bobby Barrington ",
        "Dexter Armstrong",
        "Curtis Miller ",
        "IceNberg",
        "Sean Napaol",
        "Gordon Hackett",
        "Energy Man",
        "Winston Hurst",
        "Marion Taylor",
        "Clinton Black",
        "B.Baton",
        "Steve Sterling",
        " Rye You",
        "Garfield Davis",
        "Missy Hen",
        "D-Wayne Thunder",
        "Soon Come",
        "Soon Come",
        "Soon Come",
        "Soon Come",
        "Soon Come",
        "Soon Come"};

    /// <summary>
    /// Holds 48 entries in the same order as the names. Indices 42 to 47 are the "Soon Come"
    /// placeholders.
    /// </summary>
    string[] charDescription = new string[] {"Sonny the happy-go-lucky vegan tourist doesn’t eat goat but is often caught in the wrong place at the wrong time",
        "65 year old ‘Zaggai Uses every conceivable part of the goat to make the best ‘Manish-Water’ on the whole island",
        "Local takeaway owner. Best selling dish: curry goat",
        "Daughter of Ol’Zaggai and dancehall queen of the island",
        "One of Ray Robinson's nephews, he loves nothing better than chilling in the sun with a cold beverage. Sylvester also goes by the name Darnell",
        "Chinese takeaway owner, Mr. Chang lives with his wife Patricia on the edge of the Island",
        "Like a mother to everybody; after church, Patricia often invites friends, family and strangers around for Sunday Roast",
        "Comedian and Social media sensation",
        "Is he the reason the Goat's on a Rampage?  Chef Dixon cooks a mean curry Goat",
        "Local handyman. There is not a problem on the Island he can’t fix",
        "Thrill-seeker Brian San Dal came to the Island with hope of enjoying some the country’s botanical highlights",
        "World famous chicken has a habit of crossing the road at the wrong time",
        "Fearful officer doesn’t like confrontation",
        "Second Henry twin, loves a party just as much as her sister does",
        "Controversial but well loved musician",
        "Came to the island for a long overdue break.  Shirley enjoys a sun lounger and a good book",
        "Loves cooking, loves food and secretly loves Dexter Armstrong",
        "Talented artist currently out on bail",
        "Self-proclaimed ‘baddest man on the Island’, scared of goats",
        "English-born Chef Neil Goater has harnessed local delicacies and has incorporated them into his cooking",
        "First born of the Henry twins, this local Jamaican socialite loves nothing better than a good party",
        "Shelly is pinky’s arch-rival; wants to be the undisputed dancehall queen of the island",
        "Police Mans: Club upside the head if ya don't do what you're told",
        "Loves riding round the island causing mischief with his friend Rufus",
        "Stunt man Rufus love nothing better than popping wheelies and jumps on his bike",
        "Ray has revitalized the Pattie industry with his invention of curry goat flavoured patties",
        "Is an avid curry goat eater with a diet consisting almost entirely of goat-derived products. He claims he needs the protein",
        "A narcissistic bodybuilder and the only thing he loves more than himself is the gym",
        "Dreams about joining the island's newly formed bobsleigh team", 
        "Legendary American illicit substance dealer living out his twilight years on the Island", 
        "Dancehall rapper, musician, singer, producer and actor", 
        "Upon recieving a pig apron from his father on his 8th birthday, Gorden knew he'd grow to become the island's greatest butcher. Ironically he's terrified of pigs", 
        "Flamboyant dancehall rapper notorious for his crazy dress sense", 
        "Has a story for everything. 'Back-in-my-day' Winston loves reminiscing about the good old days", 
        "This old fashioned seamstress loves sewing. Mariam always has a smile on her face", 
        "Bumbling construction worker, Clinton is infamous for his unique use of the English language",
        "Has recorded pop and dance songs as well as songs dealing with socio-political topics", 
        "Mr.Sterling is the richest man on the island: if you like it he probably owns it", 
        "Renowned Martial arts expert wanders the world looking for a new challenger...PERFECT!", 
        "AKA The Ghost. Have you seen him yet? Garfield rarely leaves the comfort of his home",
        "Crossy Chicken’s hapless girlfriend",
        "Self-proclaimed fastest man on the island. Allegedly Ran 100m in 9.5 seconds flat but this time has never been verified",
        "Soon Come",
        "Soon Come",
        "Soon Come",
        "Soon Come",
        "Soon Come",
        "Soon Come"
    };

    /// <summary>
    /// Point values are display strings with a "pts" suffix, not numbers, so they cannot be summed
    /// or compared without parsing. The labels never decrease along the index. Indices 0–4 are
    /// 5pts, 5–10 are 10pts, 11–17 are 15pts, 18–24 are 20pts, 25–30 are 25pts, 31–36 are 30pts and
    /// 37–41 are 40pts. Indices 42 and 43 are 45pts, and 44 to 47 are 50, 60, 65 and 70pts.
    /// </summary>
    string[] charPoints = new string[] { "5pts",
        "5pts",
        "5pts",
        "5pts",
        "5pts",
        "10pts",
        "10pts",
        "10pts",
        "10pts",
        "10pts",
        "10pts",
        "15pts",
        "15pts",
        "15pts",
        "15pts",
        "15pts",
        "15pts",
        "15pts",
        "20pts",
        "20pts",
        "20pts",
        "20pts",
        "20pts",
        "20pts",
        "20pts",
        "25pts",
        "25pts",
        "25pts",
        "25pts",
        "25pts",
        "25pts",
        "30pts",
        "30pts",
        "30pts",
        "30pts",
        "30pts",
        "30pts",
        "40pts",
        "40pts",
        "40pts",
        "40pts",
        "40pts",
        "45pts",
        "45pts",
        "50pts",
        "60pts",
        "65pts",
        "70pts"
    };

    /// <summary>
    /// Valid indices run from 0 to 47. There is no bounds check, so any other value, including a
    /// negative one, throws IndexOutOfRangeException.
    /// </summary>
    public string CharNames(int _num)
    {
        return charNames[_num];
    }

    /// <summary>
    /// Uses the same 0 to 47 range as CharNames. For example, index 43 returns "Soon Come".
    /// </summary>
    public string CharDescription(int _num)
    {
        return charDescription[_num];
    }

    /// <summary>
    /// Returns the label string only. For example, index 11 gives "15pts", and index 47 gives
    /// "70pts" even though that entry is a placeholder.
    /// </summary>
    public string CharPoints(int _num)
    {
        return charPoints[_num];
    }

}
