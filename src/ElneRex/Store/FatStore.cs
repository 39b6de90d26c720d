/*
 * Defines the full store catalogue for the Soomla Store library. It holds two virtual currencies,
 * one coin pack sold on the platform market, lifetime goods for ad removal, a coin doubler and
 * three character packs, a long run of equippable characters, and five categories that group them.
 * Each item is a public static field built when the type is first used, keyed by an item id
 * string; market-sold items also carry a separate product id and a price. The IStoreAssets getters
 * at the bottom build fresh arrays over those shared instances, and categories refer to items only
 * by id string, so ids must agree across fields, categories and getters.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;

namespace ElneRex.Store
{
    /// <summary>
    /// The library reads this catalogue only through the five IStoreAssets getters below. The item
    /// fields are static but not readonly, so reassigning one changes what every later getter call
    /// returns, because the getters read the fields at call time.
    /// </summary>
    public class FatStore : IStoreAssets
    {
        //Currency
        public const string COINS_CURRENCY_ITEM_ID = "currency_coins";
        /// <summary>
        /// The third argument is the item id, passed as a literal equal to COINS_CURRENCY_ITEM_ID
        /// rather than through the constant. The two strings must be changed together, or code that
        /// looks coins up by the constant will ask for an id the library was never given. The
        /// description is String.Empty.
        /// </summary>
        public static VirtualCurrency COINS_CURRENCY = new VirtualCurrency("Coins", String.Empty, "currency_coins");

        /// <summary>
        /// This is a separate currency with its own id, so its balance is kept apart from the main
        /// coins. Nothing in this catalogue credits it, since the only currency pack targets
        /// COINS_CURRENCY_ITEM_ID.
        /// </summary>
        public const string GIVEN_STARTING_COINS_CURRENCY_ITEM_ID = "currency_coins_starting";
        /// <summary>
        /// Same literal-id pattern as the coins currency: the string passed here must stay equal to
        /// GIVEN_STARTING_COINS_CURRENCY_ITEM_ID.
        /// </summary>
        public static VirtualCurrency GIVEN_STARTING_COINS_CURRENCY = new VirtualCurrency("Given Starting Coins", String.Empty, "currency_coins_starting");

        /// <summary>
        /// Here the item id and product id are the same string, unlike the other market items. The
        /// item id is what categories and balances use, and the product id is what the market
        /// listing is matched on, so either can change without the other.
        /// </summary>
        public const string COIN_PACK_MEGA_ITEM_ID = "bc_megacoins";
        public const string COIN_PACK_MEGA_PRODUCT_ID = "bc_megacoins";
        /// <summary>
        /// Each market purchase at 1.99 credits 3000 units of the currency whose id is
        /// COINS_CURRENCY_ITEM_ID, which is COINS_CURRENCY. Two purchases therefore add 6000. It is
        /// a VirtualCurrencyPack, so GetCurrencyPacks returns it and GetGoods does not. The
        /// referenced id is a const, so its place among the static initializers does not matter.
        /// </summary>
        public static VirtualCurrencyPack COIN_PACK_MEGA_GOOD = new VirtualCurrencyPack("Mega Coin Pack", "Mega Coin Pack", COIN_PACK_MEGA_ITEM_ID, 3000, FatStore.COINS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(new MarketItem(COIN_PACK_MEGA_PRODUCT_ID, 1.99)));

        //Deal Packs
        public const string REMOVE_ADVERTS_01_ITEM_ID = "remove_adverts_01";
        /// <summary>
        /// The product id differs from the item id. The market only sees "bc_removeads", while
        /// balances and ADVERTS_CATEGORY use "remove_adverts_01".
        /// </summary>
        public const string REMOVE_ADVERTS_01_PRODUCT_ID = "bc_removeads";
        /// <summary>
        /// A LifetimeVG is a non-consumable good, so a purchase marks it owned instead of raising a
        /// count. The field is typed as VirtualGood so it fits straight into the GetGoods array. It
        /// is the only entry in ADVERTS_CATEGORY.
        /// </summary>
        public static VirtualGood REMOVE_ADVERTS_01_GOOD = new LifetimeVG("Remove Adverts", "Remove Ads Forever", REMOVE_ADVERTS_01_ITEM_ID,
            new PurchaseWithMarket(new MarketItem(REMOVE_ADVERTS_01_PRODUCT_ID, 2.99)));

        /// <summary>
        /// DEALS_CATEGORY lists only this id, so the coin doubler is the whole Deals category.
        /// </summary>
        public const string COIN_DOUBLER_01_ITEM_ID = "coin_doubler_01";
        public const string COIN_DOUBLER_01_PRODUCT_ID = "bc_coindoubler";
        /// <summary>
        /// This is a lifetime good at 3.99 whose name and description are the same text. Nothing in
        /// this catalogue links it to either currency or to the coin pack; here it is only an
        /// owned-or-not good.
        /// </summary>
        public static VirtualGood DEAL_PACK_COIN_DOUBLER_GOOD = new LifetimeVG("Coin Doubler", "Coin Doubler", COIN_DOUBLER_01_ITEM_ID,
            new PurchaseWithMarket(new MarketItem(COIN_DOUBLER_01_PRODUCT_ID, 3.99)));

        //Character Packs
        public const string CHARACTER_PACK_COMMON_ITEM_ID = "character_pack_common";
        /// <summary>
        /// Character packs follow the same pairing: an item id used by categories and balances, and
        /// a "bc_" product id used by the market.
        /// </summary>
        public const string CHARACTER_PACK_COMMON_PRODUCT_ID = "bc_commonpack";
        /// <summary>
        /// It is sold at 7.99 as a lifetime good. Like the other packs it lists no characters, so
        /// the catalogue itself does not say which characters a pack grants.
        /// </summary>
        public static VirtualGood CHARACTER_PACK_COMMON_GOOD = new LifetimeVG("Common Character Pack", "Common Character Pack", CHARACTER_PACK_COMMON_ITEM_ID,
            new PurchaseWithMarket(new MarketItem(CHARACTER_PACK_COMMON_PRODUCT_ID, 7.99)));

        public const string CHARACTER_PACK_RARE_ITEM_ID = "character_pack_rare";
        public const string CHARACTER_PACK_RARE_PRODUCT_ID = "bc_rarepack";
        /// <summary>
        /// The rare pack is sold at 5.99 as a lifetime good.
        /// </summary>
        public static VirtualGood CHARACTER_PACK_RARE_GOOD = new LifetimeVG("Rare Character Pack", "Rare Character Pack", CHARACTER_PACK_RARE_ITEM_ID,
            new PurchaseWithMarket(new MarketItem(CHARACTER_PACK_RARE_PRODUCT_ID, 5.99)));

        public const string CHARACTER_PACK_EPIC_ITEM_ID = "character_pack_epic";
        public const string CHARACTER_PACK_EPIC_PRODUCT_ID = "bc_epicpack";
        /// <summary>
        /// The epic pack is also sold at 5.99. All three pack ids are grouped in
        /// CHARACTER_PACKS_CATEGORY.
        /// </summary>
        public static VirtualGood CHARACTER_PACK_EPIC_GOOD = new LifetimeVG("Epic Character Pack", "Epic Character Pack", CHARACTER_PACK_EPIC_ITEM_ID,
            new PurchaseWithMarket(new MarketItem(CHARACTER_PACK_EPIC_PRODUCT_ID, 5.99)));

        //Characters
        public const string CHARACTER_ENGLISH_POLICE_ITEM_ID = "character_englishpolice";
        public const string CHARACTER_ENGLISH_POLICE_PRODUCT_ID = "bc_englishpolice";
        /// <summary>
        /// Characters are EquippableVG goods using the CATEGORY equipping model, under which
        /// equipping one unequips any other equipped good in the same category. Because every
        /// character sits in CHARACTERS_CATEGORY, at most one is equipped at a time. This one is
        /// not sold on the market: PurchaseWithVirtualItem names "bc_englishpolice" as the item to
        /// pay with and an amount of 0. GOLD_BOBBY, MEDIEVAL_KING, AMERICAN_POLICE, GOLD_POLICE,
        /// SHERIFF, GOLD_SHERIFF, WORLD_CUP_RUSSIAN_POLICE and CANADA_CANADIAN_POLICE use the same
        /// zero-amount form.
        /// </summary>
        public static EquippableVG CHARACTER_ENGLISH_POLICE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "English Police", "Character: English Police", CHARACTER_ENGLISH_POLICE_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_ENGLISH_POLICE_PRODUCT_ID, 0)); 

        public const string CHARACTER_THE_QUEEN_ITEM_ID = "character_thequeen";
        public const string CHARACTER_THE_QUEEN_PRODUCT_ID = "bc_thequeen";
        /// <summary>
        /// Market-sold characters wrap their product id and price in a MarketItem, here 2.99. Every
        /// character not in the zero-amount group has this shape, with a price of 0.99, 1.99 or
        /// 2.99.
        /// </summary>
        public static EquippableVG CHARACTER_THE_QUEEN = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "The Queen", "Character: The Queen", CHARACTER_THE_QUEEN_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_THE_QUEEN_PRODUCT_ID, 2.99))); 

        public const string CHARACTER_QUEENS_GUARD_ITEM_ID = "character_queensguard";
        public const string CHARACTER_QUEENS_GUARD_PRODUCT_ID = "bc_queensguard";
        /// <summary>
        /// This is one of the 0.99 market characters. The item id and product id differ only by
        /// their "character_" and "bc_" prefixes, as with most characters.
        /// </summary>
        public static EquippableVG CHARACTER_QUEENS_GUARD = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Queen's Guard", "Character: Queen's Guard", CHARACTER_QUEENS_GUARD_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_QUEENS_GUARD_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_MARY_BOBBINS_ITEM_ID = "character_marybobbins";
        public const string CHARACTER_MARY_BOBBINS_PRODUCT_ID = "bc_marybobbins";
        public static EquippableVG CHARACTER_MARY_BOBBINS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Mary Bobbins", "Character: Mary Bobbins", CHARACTER_MARY_BOBBINS_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_MARY_BOBBINS_PRODUCT_ID, 2.99))); 

        public const string CHARACTER_SHERMAN_HOLMES_ITEM_ID = "character_shermanholmes";
        public const string CHARACTER_SHERMAN_HOLMES_PRODUCT_ID = "bc_shermanholmes";
        /// <summary>
        /// The display name and the description after "Character: " are shown text only. The item
        /// id string is the key, so the text can be edited without touching saved ownership.
        /// </summary>
        public static EquippableVG CHARACTER_SHERMAN_HOLMES = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Sherman Holmes", "Character: Sherman Holmes", CHARACTER_SHERMAN_HOLMES_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_SHERMAN_HOLMES_PRODUCT_ID, 1.99))); 

        public const string CHARACTER_BARRY_ITEM_ID = "character_barry";
        public const string CHARACTER_BARRY_PRODUCT_ID = "bc_barry";
        /// <summary>
        /// Priced 0.99; it is equipped within CHARACTERS_CATEGORY like all the others.
        /// </summary>
        public static EquippableVG CHARACTER_BARRY = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Barry", "Character: Barry", CHARACTER_BARRY_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_BARRY_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_FRANK_STEIN_ITEM_ID = "character_frankstein";
        public const string CHARACTER_FRANK_STEIN_PRODUCT_ID = "bc_frankstein";
        public static EquippableVG CHARACTER_FRANK_STEIN = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Frank", "Character: Frank", CHARACTER_FRANK_STEIN_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_FRANK_STEIN_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_CHARLIE_ITEM_ID = "character_charlie";
        public const string CHARACTER_CHARLIE_PRODUCT_ID = "bc_charlie";
        public static EquippableVG CHARACTER_CHARLIE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Charlie", "Character: Charlie", CHARACTER_CHARLIE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CHARLIE_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_HOODED_ROBIN_ITEM_ID = "character_hoodedrobin";
        public const string CHARACTER_HOODED_ROBIN_PRODUCT_ID = "bc_hoodedrobin";
        /// <summary>
        /// Priced 1.99. The extra trailing whitespace on this line has no effect.
        /// </summary>
        public static EquippableVG CHARACTER_HOODED_ROBIN = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Hooded Robin", "Character: Hooded Robin", CHARACTER_HOODED_ROBIN_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_HOODED_ROBIN_PRODUCT_ID, 1.99)));  
        
        public const string CHARACTER_DAPPINGTON_BEAR_ITEM_ID = "character_dappingtonbear";
        public const string CHARACTER_DAPPINGTON_BEAR_PRODUCT_ID = "bc_dappingtonbear";
        public static EquippableVG CHARACTER_DAPPINGTON_BEAR = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Dappington Bear", "Character: Dappington Bear", CHARACTER_DAPPINGTON_BEAR_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_DAPPINGTON_BEAR_PRODUCT_ID, 1.99))); 
        
        /// <summary>
        /// The constants are named ROWAN, but the stored item id is "character_mrbeanie" and the
        /// product id "bc_mrbeanie". Only the strings reach the library and its stored balances, so
        /// the constants can be renamed freely. Changing the strings, however, points the game at a
        /// different stored item and a different market listing.
        /// </summary>
        public const string CHARACTER_ROWAN_ITEM_ID = "character_mrbeanie";
        public const string CHARACTER_ROWAN_PRODUCT_ID = "bc_mrbeanie";
        public static EquippableVG CHARACTER_ROWAN = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Mr Beanie", "Character: Me Beanie", CHARACTER_ROWAN_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_ROWAN_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_GOLD_BOBBY_ITEM_ID = "character_goldbobby";
        public const string CHARACTER_GOLD_BOBBY_PRODUCT_ID = "bc_goldbobby";
        /// <summary>
        /// This uses the zero-amount virtual-item form, like the English Police entry. The payment
        /// id is its own product id string, "bc_goldbobby", with an amount of 0.
        /// </summary>
        public static EquippableVG CHARACTER_GOLD_BOBBY = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Gold Bobby", "Character: Gold Bobby", CHARACTER_GOLD_BOBBY_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_GOLD_BOBBY_PRODUCT_ID, 0)); 

        public const string CHARACTER_MEDIEVAL_KING_ITEM_ID = "character_medievalking";
        public const string CHARACTER_MEDIEVAL_KING_PRODUCT_ID = "bc_medievalking";
        /// <summary>
        /// Zero-amount virtual-item purchase, so no market listing is involved for
        /// "bc_medievalking".
        /// </summary>
        public static EquippableVG CHARACTER_MEDIEVAL_KING = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Medieval King", "Character: Medieval King", CHARACTER_MEDIEVAL_KING_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_MEDIEVAL_KING_PRODUCT_ID, 0)); 

        public const string CHARACTER_AMERICAN_POLICE_ITEM_ID = "character_americanpolice";
        public const string CHARACTER_AMERICAN_POLICE_PRODUCT_ID = "bc_americanpolice";
        /// <summary>
        /// Zero-amount virtual-item purchase, with "bc_americanpolice" as the payment id.
        /// </summary>
        public static EquippableVG CHARACTER_AMERICAN_POLICE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "American Police", "Character: American Police", CHARACTER_AMERICAN_POLICE_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_AMERICAN_POLICE_PRODUCT_ID, 0)); 

        public const string CHARACTER_TALL_JORDAN_ITEM_ID = "character_talljordan";
        public const string CHARACTER_TALL_JORDAN_PRODUCT_ID = "bc_talljordan";
        /// <summary>
        /// The item id ends in "talljordan" while the displayed name is just "Jordan". Only the id
        /// strings act as keys.
        /// </summary>
        public static EquippableVG CHARACTER_TALL_JORDAN = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Jordan", "Character: Jordan", CHARACTER_TALL_JORDAN_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_TALL_JORDAN_PRODUCT_ID, 1.99))); 
        
        public const string CHARACTER_BIG_APE_ITEM_ID = "character_bigape";
        public const string CHARACTER_BIG_APE_PRODUCT_ID = "bc_bigape";
        public static EquippableVG CHARACTER_BIG_APE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Big Ape", "Character: Big Ape", CHARACTER_BIG_APE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_BIG_APE_PRODUCT_ID, 0.99))); 
        
        public const string CHARACTER_RONALD_QUACK_ITEM_ID = "character_ronaldquack";
        public const string CHARACTER_RONALD_QUACK_PRODUCT_ID = "bc_ronaldquack";
        /// <summary>
        /// The displayed name "Duck" differs from the constant names and ids. The same holds for
        /// OMER, ALVIS and MIKE_J, whose display names do not repeat their ids.
        /// </summary>
        public static EquippableVG CHARACTER_RONALD_QUACK = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Duck", "Character: Duck", CHARACTER_RONALD_QUACK_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_RONALD_QUACK_PRODUCT_ID, 1.99))); 
        
        public const string CHARACTER_CAPTAIN_USA_ITEM_ID = "character_captainusa";
        public const string CHARACTER_CAPTAIN_USA_PRODUCT_ID = "bc_captainusa";
        public static EquippableVG CHARACTER_CAPTAIN_USA = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Captain USA", "Character: Captain USA", CHARACTER_CAPTAIN_USA_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CAPTAIN_USA_PRODUCT_ID, 1.99))); 
        
        public const string CHARACTER_OMER_ITEM_ID = "character_omer";
        public const string CHARACTER_OMER_PRODUCT_ID = "bc_omer";
        public static EquippableVG CHARACTER_OMER = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Dad", "Character: Dad", CHARACTER_OMER_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_OMER_PRODUCT_ID, 0.99))); 
        
        public const string CHARACTER_ALVIS_ITEM_ID = "character_alvis";
        public const string CHARACTER_ALVIS_PRODUCT_ID = "bc_alvis";
        /// <summary>
        /// Priced 2.99, one of the few characters at the top price.
        /// </summary>
        public static EquippableVG CHARACTER_ALVIS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Rockstar", "Character: Rockstar", CHARACTER_ALVIS_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_ALVIS_PRODUCT_ID, 2.99))); 

        public const string CHARACTER_JOKES_ITEM_ID = "character_jokes";
        public const string CHARACTER_JOKES_PRODUCT_ID = "bc_jokes";
        public static EquippableVG CHARACTER_JOKES = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Jokes", "Character: Jokes", CHARACTER_JOKES_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_JOKES_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_BALLER_ITEM_ID = "character_baller";
        /// <summary>
        /// The market product id is "bc_darkfather", which follows neither the constant names nor
        /// the item id "character_baller". The market listing is matched on this exact string, so
        /// it must not be changed to fit the name unless the listing changes with it.
        /// </summary>
        public const string CHARACTER_BALLER_PRODUCT_ID = "bc_darkfather";
        public static EquippableVG CHARACTER_BALLER = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Baller", "Character: Baller", CHARACTER_BALLER_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_BALLER_PRODUCT_ID, 2.99))); 

        public const string CHARACTER_MIKE_J_ITEM_ID = "character_mikej";
        public const string CHARACTER_MIKE_J_PRODUCT_ID = "bc_mikej";
        public static EquippableVG CHARACTER_MIKE_J = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Superstar", "Character: Superstar", CHARACTER_MIKE_J_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_MIKE_J_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_DOUG_ITEM_ID = "character_doug";
        public const string CHARACTER_DOUG_PRODUCT_ID = "bc_doug";
        public static EquippableVG CHARACTER_DOUG = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Doug", "Character: Doug", CHARACTER_DOUG_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_DOUG_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_GOLD_POLICE_ITEM_ID = "character_goldpolice";
        public const string CHARACTER_GOLD_POLICE_PRODUCT_ID = "bc_goldpolice";
        /// <summary>
        /// Zero-amount virtual-item purchase with "bc_goldpolice" as the payment id.
        /// </summary>
        public static EquippableVG CHARACTER_GOLD_POLICE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Gold Police", "Character: Gold Police", CHARACTER_GOLD_POLICE_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_GOLD_POLICE_PRODUCT_ID, 0)); 

        public const string CHARACTER_SHERIFF_ITEM_ID = "character_sheriff";
        public const string CHARACTER_SHERIFF_PRODUCT_ID = "bc_sheriff";
        /// <summary>
        /// Zero-amount virtual-item purchase. Unlike the other characters, its description has no
        /// "Character: " prefix, but that text is display only.
        /// </summary>
        public static EquippableVG CHARACTER_SHERIFF = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Sheriff", "Sheriff", CHARACTER_SHERIFF_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_SHERIFF_PRODUCT_ID, 0)); 

        public const string CHARACTER_LUKE_LUCK_ITEM_ID = "character_lukeluck";
        public const string CHARACTER_LUKE_LUCK_PRODUCT_ID = "bc_lukeluck";
        public static EquippableVG CHARACTER_LUKE_LUCK = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Lucky", "Character: Lucky", CHARACTER_LUKE_LUCK_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_LUKE_LUCK_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_PONTO_ITEM_ID = "character_ponto";
        public const string CHARACTER_PONTO_PRODUCT_ID = "bc_ponto";
        public static EquippableVG CHARACTER_PONTO = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Ponto", "Character: Ponto", CHARACTER_PONTO_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_PONTO_PRODUCT_ID, 1.99))); 

        public const string CHARACTER_DAVY_ITEM_ID = "character_davy";
        public const string CHARACTER_DAVY_PRODUCT_ID = "bc_davy";
        public static EquippableVG CHARACTER_DAVY = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Davy", "Character: Davy", CHARACTER_DAVY_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_DAVY_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_BISON_BEN_ITEM_ID = "character_bisonben";
        public const string CHARACTER_BISON_BEN_PRODUCT_ID = "bc_bisonben";
        public static EquippableVG CHARACTER_BISON_BEN = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Bison Ben", "Character: Bison Ben", CHARACTER_BISON_BEN_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_BISON_BEN_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_ANNIE_ITEM_ID = "character_annie";
        public const string CHARACTER_ANNIE_PRODUCT_ID = "bc_annie";
        public static EquippableVG CHARACTER_ANNIE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Annie", "Character: Annie", CHARACTER_ANNIE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_ANNIE_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_NOTIN_CHAINS_ITEM_ID = "character_notinchains";
        public const string CHARACTER_NOTIN_CHAINS_PRODUCT_ID = "bc_notinchains";
        /// <summary>
        /// Priced 2.99 on the market.
        /// </summary>
        public static EquippableVG CHARACTER_NOTIN_CHAINS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Notin Chains", "Character: Notin Chains", CHARACTER_NOTIN_CHAINS_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_NOTIN_CHAINS_PRODUCT_ID, 2.99))); 

        public const string CHARACTER_ABIGAIL_ITEM_ID = "character_abigail";
        public const string CHARACTER_ABIGAIL_PRODUCT_ID = "bc_abigail";
        public static EquippableVG CHARACTER_ABIGAIL = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Abigail", "Character: Abigail", CHARACTER_ABIGAIL_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_ABIGAIL_PRODUCT_ID, 0.99))); 

        public const string CHARACTER_YOSEMITE_SAUL_ITEM_ID = "character_yosemitesaul";
        public const string CHARACTER_YOSEMITE_SAUL_PRODUCT_ID = "bc_yosemitesaul";
        public static EquippableVG CHARACTER_YOSEMITE_SAUL = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Yosemite Saul", "Character: Yosemite Saul", CHARACTER_YOSEMITE_SAUL_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_YOSEMITE_SAUL_PRODUCT_ID, 1.99))); 

        public const string CHARACTER_SHERIFF_WOODS_ITEM_ID = "character_sheriffwoods";
        public const string CHARACTER_SHERIFF_WOODS_PRODUCT_ID = "bc_sheriffwoods";
        /// <summary>
        /// Priced 2.99 on the market.
        /// </summary>
        public static EquippableVG CHARACTER_SHERIFF_WOODS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Sheriff Woods", "Character: Sheriff Woods", CHARACTER_SHERIFF_WOODS_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_SHERIFF_WOODS_PRODUCT_ID, 2.99))); 

        public const string CHARACTER_TANGO_ITEM_ID = "character_tango";
        public const string CHARACTER_TANGO_PRODUCT_ID = "bc_tango";
        public static EquippableVG CHARACTER_TANGO = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Tango", "Character: Tango", CHARACTER_TANGO_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_TANGO_PRODUCT_ID, 1.99))); 

        public const string CHARACTER_GOLD_SHERIFF_ITEM_ID = "character_goldsheriff";
        public const string CHARACTER_GOLD_SHERIFF_PRODUCT_ID = "bc_goldsheriff";
        /// <summary>
        /// Zero-amount virtual-item purchase with "bc_goldsheriff" as the payment id. It is the
        /// last of the plain-named characters before the prefixed groups.
        /// </summary>
        public static EquippableVG CHARACTER_GOLD_SHERIFF = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Gold Sheriff", "Character: Gold Sheriff", CHARACTER_GOLD_SHERIFF_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_GOLD_SHERIFF_PRODUCT_ID, 0));

        /// <summary>
        /// This group's item and product ids carry a "worldcup_" segment after the usual prefix.
        /// The Russian Police entry uses the zero-amount virtual-item form, and every other
        /// character in the group is sold on the market at 1.99.
        /// </summary>
        public const string CHARACTER_WORLD_CUP_RUSSIAN_POLICE_ITEM_ID = "character_worldcup_russianpolice";
        public const string CHARACTER_WORLD_CUP_RUSSIAN_POLICE_PRODUCT_ID = "bc_worldcup_russianpolice";
        /// <summary>
        /// Zero-amount virtual-item purchase with "bc_worldcup_russianpolice" as the payment id.
        /// </summary>
        public static EquippableVG CHARACTER_WORLD_CUP_RUSSIAN_POLICE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Russian Police", "Character: Russian Police", CHARACTER_WORLD_CUP_RUSSIAN_POLICE_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_WORLD_CUP_RUSSIAN_POLICE_PRODUCT_ID, 0));

        public const string CHARACTER_WORLD_CUP_EDSON_ITEM_ID = "character_worldcup_edson";
        public const string CHARACTER_WORLD_CUP_EDSON_PRODUCT_ID = "bc_worldcup_edson";
        public static EquippableVG CHARACTER_WORLD_CUP_EDSON = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Edson", "Character: Edson", CHARACTER_WORLD_CUP_EDSON_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_EDSON_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_DIEOGO_ITEM_ID = "character_worldcup_dieogo";
        public const string CHARACTER_WORLD_CUP_DIEOGO_PRODUCT_ID = "bc_worldcup_dieogo";
        public static EquippableVG CHARACTER_WORLD_CUP_DIEOGO = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Dieogo", "Character: Dieogo", CHARACTER_WORLD_CUP_DIEOGO_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_DIEOGO_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_RONNIE_ITEM_ID = "character_worldcup_ronnie";
        public const string CHARACTER_WORLD_CUP_RONNIE_PRODUCT_ID = "bc_worldcup_ronnie";
        public static EquippableVG CHARACTER_WORLD_CUP_RONNIE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Ronnie", "Character: Ronnie", CHARACTER_WORLD_CUP_RONNIE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_RONNIE_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_BOBBY_ITEM_ID = "character_worldcup_bobby";
        public const string CHARACTER_WORLD_CUP_BOBBY_PRODUCT_ID = "bc_worldcup_bobby";
        public static EquippableVG CHARACTER_WORLD_CUP_BOBBY = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Bobby", "Character: Bobby", CHARACTER_WORLD_CUP_BOBBY_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_BOBBY_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_STEWARD_ITEM_ID = "character_worldcup_steward";
        public const string CHARACTER_WORLD_CUP_STEWARD_PRODUCT_ID = "bc_worldcup_steward";
        public static EquippableVG CHARACTER_WORLD_CUP_STEWARD = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Steward", "Character: Steward", CHARACTER_WORLD_CUP_STEWARD_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_STEWARD_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_FATRON_ITEM_ID = "character_worldcup_fatron";
        public const string CHARACTER_WORLD_CUP_FATRON_PRODUCT_ID = "bc_worldcup_fatron";
        public static EquippableVG CHARACTER_WORLD_CUP_FATRON = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fat Ron", "Character: Fat Ron", CHARACTER_WORLD_CUP_FATRON_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_FATRON_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_ZEEZEE_ITEM_ID = "character_worldcup_zeezee";
        public const string CHARACTER_WORLD_CUP_ZEEZEE_PRODUCT_ID = "bc_worldcup_zeezee";
        public static EquippableVG CHARACTER_WORLD_CUP_ZEEZEE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ZeeZee", "Character: ZeeZee", CHARACTER_WORLD_CUP_ZEEZEE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_ZEEZEE_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_ROBBIE_ITEM_ID = "character_worldcup_robbie";
        public const string CHARACTER_WORLD_CUP_ROBBIE_PRODUCT_ID = "bc_worldcup_robbie";
        public static EquippableVG CHARACTER_WORLD_CUP_ROBBIE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Robbie", "Character: Robbie", CHARACTER_WORLD_CUP_ROBBIE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_ROBBIE_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_CARLO_ITEM_ID = "character_worldcup_carlo";
        public const string CHARACTER_WORLD_CUP_CARLO_PRODUCT_ID = "bc_worldcup_carlo";
        public static EquippableVG CHARACTER_WORLD_CUP_CARLO = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Carlo", "Character: Carlo", CHARACTER_WORLD_CUP_CARLO_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_CARLO_PRODUCT_ID, 1.99)));

        public const string CHARACTER_WORLD_CUP_GOLDENBOY_ITEM_ID = "character_worldcup_goldenboy";
        public const string CHARACTER_WORLD_CUP_GOLDENBOY_PRODUCT_ID = "bc_worldcup_goldenboy";
        /// <summary>
        /// This is the last of the "worldcup_" group. Like the rest of the group, it appears in
        /// both CHARACTERS_CATEGORY and GetGoods in declaration order.
        /// </summary>
        public static EquippableVG CHARACTER_WORLD_CUP_GOLDENBOY = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Golden Boy", "Character: Golden Boy", CHARACTER_WORLD_CUP_GOLDENBOY_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_WORLD_CUP_GOLDENBOY_PRODUCT_ID, 1.99)));

        /// <summary>
        /// This group's ids carry a "canada_" segment. The Canadian Police entry is the zero-amount
        /// virtual-item character, and the other characters in the group are market items at 1.99.
        /// </summary>
        public const string CHARACTER_CANADA_CANADIAN_POLICE_ITEM_ID = "character_canada_canadianpolice";
        public const string CHARACTER_CANADA_CANADIAN_POLICE_PRODUCT_ID = "bc_canada_canadianpolice";
        /// <summary>
        /// Zero-amount virtual-item purchase with "bc_canada_canadianpolice" as the payment id.
        /// </summary>
        public static EquippableVG CHARACTER_CANADA_CANADIAN_POLICE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Canadian Police", "Character: Canadian Police", CHARACTER_CANADA_CANADIAN_POLICE_ITEM_ID, new PurchaseWithVirtualItem(CHARACTER_CANADA_CANADIAN_POLICE_PRODUCT_ID, 0));

        public const string CHARACTER_CANADA_CLAWS_ITEM_ID = "character_canada_claws";
        public const string CHARACTER_CANADA_CLAWS_PRODUCT_ID = "bc_canada_claws";
        public static EquippableVG CHARACTER_CANADA_CLAWS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Claws", "Character: Claws", CHARACTER_CANADA_CLAWS_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_CLAWS_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_TRAILER_BOY_ITEM_ID = "character_canada_trailerboy";
        public const string CHARACTER_CANADA_TRAILER_BOY_PRODUCT_ID = "bc_canada_trailerboy";
        public static EquippableVG CHARACTER_CANADA_TRAILER_BOY = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Trailer Boy", "Character: Trailer Boy", CHARACTER_CANADA_TRAILER_BOY_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_TRAILER_BOY_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_LUMBERJACK_ITEM_ID = "character_canada_lumberjack";
        public const string CHARACTER_CANADA_LUMBERJACK_PRODUCT_ID = "bc_canada_lumberjack";
        public static EquippableVG CHARACTER_CANADA_LUMBERJACK = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Lumberjack", "Character: Lumberjack", CHARACTER_CANADA_LUMBERJACK_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_LUMBERJACK_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_MOOSE_ITEM_ID = "character_canada_moose";
        public const string CHARACTER_CANADA_MOOSE_PRODUCT_ID = "bc_canada_moose";
        public static EquippableVG CHARACTER_CANADA_MOOSE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Moose", "Character: Moose", CHARACTER_CANADA_MOOSE_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_MOOSE_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_BABY_OOH_ITEM_ID = "character_canada_babyooh";
        public const string CHARACTER_CANADA_BABY_OOH_PRODUCT_ID = "bc_canada_babyooh";
        public static EquippableVG CHARACTER_CANADA_BABY_OOH = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Baby Ooh", "Character: Baby Ooh", CHARACTER_CANADA_BABY_OOH_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_BABY_OOH_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_REANU_KEEVES_ITEM_ID = "character_canada_reanukeeves";
        public const string CHARACTER_CANADA_REANU_KEEVES_PRODUCT_ID = "bc_canada_reanukeeves";
        public static EquippableVG CHARACTER_CANADA_REANU_KEEVES = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Reanu Keeves", "Character: Reanu Keeves", CHARACTER_CANADA_REANU_KEEVES_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_REANU_KEEVES_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_MAPLE_SYRUP_ITEM_ID = "character_canada_maplesyrup";
        public const string CHARACTER_CANADA_MAPLE_SYRUP_PRODUCT_ID = "bc_canada_maplesyrup";
        public static EquippableVG CHARACTER_CANADA_MAPLE_SYRUP = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Maple Syrup", "Character: Maple Syrup", CHARACTER_CANADA_MAPLE_SYRUP_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_MAPLE_SYRUP_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_HOCKEY_PLAYER_ITEM_ID = "character_canada_hockeyplayer";
        public const string CHARACTER_CANADA_HOCKEY_PLAYER_PRODUCT_ID = "bc_canada_hockeyplayer";
        public static EquippableVG CHARACTER_CANADA_HOCKEY_PLAYER = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Hockey Player", "Character: Hockey Player", CHARACTER_CANADA_HOCKEY_PLAYER_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_HOCKEY_PLAYER_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_BEAVER_ITEM_ID = "character_canada_beaver";
        public const string CHARACTER_CANADA_BEAVER_PRODUCT_ID = "bc_canada_beaver";
        public static EquippableVG CHARACTER_CANADA_BEAVER = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Beaver", "Character: Beaver", CHARACTER_CANADA_BEAVER_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_BEAVER_PRODUCT_ID, 1.99)));

        public const string CHARACTER_CANADA_SASQUATCH_ITEM_ID = "character_canada_sasquatch";
        public const string CHARACTER_CANADA_SASQUATCH_PRODUCT_ID = "bc_canada_sasquatch";
        /// <summary>
        /// This is the last character field. A new character needs three edits: its constants and
        /// field, its item id in CHARACTERS_CATEGORY, and its field in GetGoods. Missing either
        /// list leaves the good uncategorized or leaves the category naming an id with no good
        /// behind it.
        /// </summary>
        public static EquippableVG CHARACTER_CANADA_SASQUATCH = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Sasquatch", "Character: Sasquatch", CHARACTER_CANADA_SASQUATCH_ITEM_ID, new PurchaseWithMarket(new MarketItem(CHARACTER_CANADA_SASQUATCH_PRODUCT_ID, 1.99)));


        //Categories
        public static VirtualCategory DEALS_CATEGORY = new VirtualCategory("Deals", new List<string> { COIN_DOUBLER_01_ITEM_ID });
        /// <summary>
        /// Categories hold item id strings, not item objects, and use only const ids, so their
        /// order among the static initializers is irrelevant. This one groups the mega coin pack,
        /// whose object comes from GetCurrencyPacks rather than GetGoods.
        /// </summary>
        public static VirtualCategory COINPACKS_CATEGORY = new VirtualCategory("Coin_Packs", new List<string> { COIN_PACK_MEGA_ITEM_ID});
        /// <summary>
        /// Holds only the remove-ads good. The coin doubler is kept out of this category and placed
        /// in Deals.
        /// </summary>
        public static VirtualCategory ADVERTS_CATEGORY = new VirtualCategory("Adverts", new List<string> { REMOVE_ADVERTS_01_ITEM_ID });
        /// <summary>
        /// This category lists every character id declared above, in the same order as GetGoods. It
        /// is the one category the CATEGORY equipping model uses to keep equipped characters
        /// exclusive, so a character missing from this list would fall outside that group.
        /// </summary>
        public static VirtualCategory CHARACTERS_CATEGORY = new VirtualCategory("Characters", new List<string> { CHARACTER_ENGLISH_POLICE_ITEM_ID, CHARACTER_THE_QUEEN_ITEM_ID,
                CHARACTER_QUEENS_GUARD_ITEM_ID, CHARACTER_MARY_BOBBINS_ITEM_ID, CHARACTER_SHERMAN_HOLMES_ITEM_ID, CHARACTER_BARRY_ITEM_ID, CHARACTER_FRANK_STEIN_ITEM_ID,
                CHARACTER_CHARLIE_ITEM_ID, CHARACTER_HOODED_ROBIN_ITEM_ID, CHARACTER_DAPPINGTON_BEAR_ITEM_ID, CHARACTER_ROWAN_ITEM_ID, CHARACTER_GOLD_BOBBY_ITEM_ID,
                CHARACTER_MEDIEVAL_KING_ITEM_ID, CHARACTER_AMERICAN_POLICE_ITEM_ID, CHARACTER_TALL_JORDAN_ITEM_ID, CHARACTER_BIG_APE_ITEM_ID, CHARACTER_RONALD_QUACK_ITEM_ID,
                CHARACTER_CAPTAIN_USA_ITEM_ID, CHARACTER_OMER_ITEM_ID, CHARACTER_ALVIS_ITEM_ID, CHARACTER_JOKES_ITEM_ID, CHARACTER_BALLER_ITEM_ID, CHARACTER_MIKE_J_ITEM_ID,
                CHARACTER_DOUG_ITEM_ID, CHARACTER_GOLD_POLICE_ITEM_ID, CHARACTER_SHERIFF_ITEM_ID, CHARACTER_LUKE_LUCK_ITEM_ID, CHARACTER_PONTO_ITEM_ID, CHARACTER_DAVY_ITEM_ID,
                CHARACTER_BISON_BEN_ITEM_ID, CHARACTER_ANNIE_ITEM_ID, CHARACTER_NOTIN_CHAINS_ITEM_ID, CHARACTER_ABIGAIL_ITEM_ID, CHARACTER_YOSEMITE_SAUL_ITEM_ID,
                CHARACTER_SHERIFF_WOODS_ITEM_ID, CHARACTER_TANGO_ITEM_ID, CHARACTER_GOLD_SHERIFF_ITEM_ID, CHARACTER_WORLD_CUP_RUSSIAN_POLICE_ITEM_ID, CHARACTER_WORLD_CUP_EDSON_ITEM_ID,
                CHARACTER_WORLD_CUP_DIEOGO_ITEM_ID, CHARACTER_WORLD_CUP_RONNIE_ITEM_ID, CHARACTER_WORLD_CUP_BOBBY_ITEM_ID, CHARACTER_WORLD_CUP_STEWARD_ITEM_ID, 
                CHARACTER_WORLD_CUP_FATRON_ITEM_ID, CHARACTER_WORLD_CUP_ZEEZEE_ITEM_ID, CHARACTER_WORLD_CUP_ROBBIE_ITEM_ID, CHARACTER_WORLD_CUP_CARLO_ITEM_ID, 
                CHARACTER_WORLD_CUP_GOLDENBOY_ITEM_ID, CHARACTER_CANADA_CANADIAN_POLICE_ITEM_ID, CHARACTER_CANADA_CLAWS_ITEM_ID, CHARACTER_CANADA_TRAILER_BOY_ITEM_ID, 
                CHARACTER_CANADA_LUMBERJACK_ITEM_ID, CHARACTER_CANADA_MOOSE_ITEM_ID, CHARACTER_CANADA_BABY_OOH_ITEM_ID, CHARACTER_CANADA_REANU_KEEVES_ITEM_ID, 
                CHARACTER_CANADA_MAPLE_SYRUP_ITEM_ID, CHARACTER_CANADA_HOCKEY_PLAYER_ITEM_ID, CHARACTER_CANADA_BEAVER_ITEM_ID, CHARACTER_CANADA_SASQUATCH_ITEM_ID });
        /// <summary>
        /// Groups the three character-pack ids. The pack goods themselves are lifetime goods
        /// returned by GetGoods.
        /// </summary>
        public static VirtualCategory CHARACTER_PACKS_CATEGORY = new VirtualCategory("Character_Packs", new List<string> { CHARACTER_PACK_COMMON_ITEM_ID, CHARACTER_PACK_RARE_ITEM_ID,
                                CHARACTER_PACK_EPIC_ITEM_ID  });


        /// <summary>
        /// Returns a fixed catalogue version. The number changes only when it is edited here, so
        /// adding, removing or repricing items above does not change the version the library
        /// receives.
        /// </summary>
        public int GetVersion() { return 12; }

        /// <summary>
        /// Builds a new array on each call, but its elements are the shared static currency
        /// instances. Both currencies are listed, including the starting-coins currency that no
        /// pack credits.
        /// </summary>
        public VirtualCurrency[] GetCurrencies() { return new VirtualCurrency[] { COINS_CURRENCY, GIVEN_STARTING_COINS_CURRENCY }; }
        /// <summary>
        /// Returns the two lifetime deal goods, the three packs and every character field, but not
        /// the coin pack. Because categories hold only strings, each id listed in a category must
        /// have its object either here or in GetCurrencyPacks.
        /// </summary>
        public VirtualGood[] GetGoods() { return new VirtualGood[] { 
            REMOVE_ADVERTS_01_GOOD, DEAL_PACK_COIN_DOUBLER_GOOD, 
            
            CHARACTER_PACK_COMMON_GOOD, CHARACTER_PACK_RARE_GOOD, CHARACTER_PACK_EPIC_GOOD, 

            CHARACTER_ENGLISH_POLICE, CHARACTER_THE_QUEEN, CHARACTER_QUEENS_GUARD, CHARACTER_MARY_BOBBINS, CHARACTER_SHERMAN_HOLMES, CHARACTER_BARRY, CHARACTER_FRANK_STEIN,
            CHARACTER_CHARLIE, CHARACTER_HOODED_ROBIN, CHARACTER_DAPPINGTON_BEAR, CHARACTER_ROWAN, CHARACTER_GOLD_BOBBY, CHARACTER_MEDIEVAL_KING, CHARACTER_AMERICAN_POLICE, CHARACTER_TALL_JORDAN,
            CHARACTER_BIG_APE, CHARACTER_RONALD_QUACK, CHARACTER_CAPTAIN_USA, CHARACTER_OMER, CHARACTER_ALVIS, CHARACTER_JOKES, CHARACTER_BALLER, CHARACTER_MIKE_J, CHARACTER_DOUG, 
            CHARACTER_GOLD_POLICE, CHARACTER_SHERIFF, CHARACTER_LUKE_LUCK, CHARACTER_PONTO, CHARACTER_DAVY, CHARACTER_BISON_BEN, CHARACTER_ANNIE, CHARACTER_NOTIN_CHAINS, CHARACTER_ABIGAIL,
            CHARACTER_YOSEMITE_SAUL, CHARACTER_SHERIFF_WOODS, CHARACTER_TANGO, CHARACTER_GOLD_SHERIFF, 
            CHARACTER_WORLD_CUP_RUSSIAN_POLICE, CHARACTER_WORLD_CUP_EDSON, CHARACTER_WORLD_CUP_DIEOGO, CHARACTER_WORLD_CUP_RONNIE, CHARACTER_WORLD_CUP_BOBBY, CHARACTER_WORLD_CUP_STEWARD, 
            CHARACTER_WORLD_CUP_FATRON, CHARACTER_WORLD_CUP_ZEEZEE, CHARACTER_WORLD_CUP_ROBBIE, CHARACTER_WORLD_CUP_CARLO, CHARACTER_WORLD_CUP_GOLDENBOY,

            CHARACTER_CANADA_CANADIAN_POLICE, CHARACTER_CANADA_CLAWS,CHARACTER_CANADA_TRAILER_BOY,CHARACTER_CANADA_LUMBERJACK,CHARACTER_CANADA_MOOSE,CHARACTER_CANADA_BABY_OOH,CHARACTER_CANADA_REANU_KEEVES,
            CHARACTER_CANADA_MAPLE_SYRUP,CHARACTER_CANADA_HOCKEY_PLAYER,CHARACTER_CANADA_BEAVER,CHARACTER_CANADA_SASQUATCH }; }
            
        /// <summary>
        /// This is the only currency pack. It is returned separately because it is a
        /// VirtualCurrencyPack, not a VirtualGood.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks() { return new VirtualCurrencyPack[] { COIN_PACK_MEGA_GOOD }; }
        /// <summary>
        /// Returns the categories in the order Deals, Adverts, Characters, Coin_Packs,
        /// Character_Packs, which is independent of their declaration order. The quoted names
        /// passed to each VirtualCategory are the category names the library receives.
        /// </summary>
        public VirtualCategory[] GetCategories() { return new VirtualCategory[] { DEALS_CATEGORY, ADVERTS_CATEGORY, CHARACTERS_CATEGORY, COINPACKS_CATEGORY, CHARACTER_PACKS_CATEGORY}; }
    }
}
