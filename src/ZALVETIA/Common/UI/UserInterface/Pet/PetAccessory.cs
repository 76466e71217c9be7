/*
 * Lists pet accessories, each with an explicit number and a descriptive string attached through
 * the Value attribute.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    /// <summary>
    /// Numbers run 1 to 10 and then 21 to 63. No member has 0 or 11 to 20, so default(PetAccessory)
    /// and a cast of 15 both give values that match no member.
    /// </summary>
    public enum PetAccessory
    {
        /// <summary>
        /// Every member has an explicit number, so reordering or inserting members leaves existing
        /// values unchanged. Editing a number changes what an int conversion of that member yields.
        /// </summary>
        [Value("Grooming Set")]
        GroomingSet = 1,
        [Value("Chew Toy")]
        ChewToy = 2,
        [Value("Treat Bowl")]
        TreatBowl = 3,
        [Value("Comfy Pillow")]
        ComfyPillow = 4,
        [Value("Pet Hut")]
        PetHut = 5,
        [Value("Bejeweled Crown")]
        BejeweledCrown = 6,
        [Value("Funky Sunglasses")]
        FunkySunglasses = 7,
        [Value("Golden Cuffs")]
        GoldenCuffs = 8,
        [Value("Bell Collar")]
        BellCollar = 9,
        [Value("Royal Cape")]
        RoyalCape = 10,
        [Value("New year's popper")]
        Popper = 21,
        [Value("Champaign")]
        Champaign = 22,
        [Value("Hot coco")]
        HotCoco = 23,
        [Value("Ornament")]
        Ornament = 24,
        [Value("Winter Slay")]
        Sleigh = 25,
        [Value("Mini Xmas tree")]
        XmasTree = 26,
        [Value("Skis")]
        Skis = 27,
        [Value("Stocking")]
        Stocking = 28,
        [Value("Gift")]
        Gift = 29,
        [Value("Igloo")]
        Igloo = 30,
        [Value("Ski gillet (vest)")]
        SkiJacket = 31,
        /// <summary>
        /// Value strings are independent of member names, e.g. EarWarmers carries "Ear Muffs" and
        /// NYTie carries "New year's tie", so look text up by member, not by name.
        /// </summary>
        [Value("Ear Muffs")]
        EarWarmers = 32,
        [Value("Goggle")]
        Goggle = 33,
        [Value("Gloves")]
        Gloves = 34,
        [Value("New year's tie")]
        NYTie = 35,
        [Value("Ugly Xmas sweater")]
        XMasSweater = 36,
        [Value("Winter Scarf")]
        WinterScarf = 37,
        [Value("2021 glasses")]
        Glasses = 38,
        [Value("Santa hat")]
        SantaHat = 39,
        [Value("Snow Boots")]
        WinterBoots = 40,
        [Value("Elite collar")]
        EliteCollar = 41,
        [Value("Elite crown")]
        EliteCrown = 42,
        [Value("Elite Cape")]
        EliteCape = 43,
        [Value("Unicorn studs")]
        UnicornStuds = 44,
        /// <summary>
        /// This string differs from GroomingSet's only in letter case, so a case-insensitive
        /// comparison treats "Grooming Set" and "Grooming set" as equal. TreatBowl and
        /// TigressTreatBowl pair the same way.
        /// </summary>
        [Value("Grooming set")]
        TigressGroomingSet = 45,
        [Value("Picnic basket")]
        PicnicBasket = 46,
        [Value("Floral scarf")]
        FloralScarf = 47,
        [Value("Unicorn headpiece")]
        UnicornHeadpiece = 48,
        [Value("Plush bunny")]
        PlushBunny = 49,
        [Value("Easter egg")]
        EasterEgg = 50,
        [Value("Flower tiara")]
        FlowerTiara = 51,
        [Value("Spring sunglasses")]
        SpringSunglasses = 52,
        [Value("Spring umbrella")]
        SpringUmbrella = 53,
        [Value("Beaded bracelet")]
        BeadedBracelet = 54,
        [Value("Fruit shake")]
        FruitShake = 55,
        [Value("Pillow")]
        Pillow = 56,
        [Value("Magnifying glass")]
        MagnifyingGlass = 57,
        [Value("Treat bowl")]
        TigressTreatBowl = 58,
        [Value("Hut")]
        TigressHut = 59,
        [Value("Farmer's hat")]
        FarmersHat = 60,
        [Value("Emperor's headband")]
        EmperorsHeadband = 61,
        [Value("Emperor's cape")]
        EmperorsCape = 62,
        [Value("Emperor's collar")]
        EmperorsCollar = 63
    }
}
