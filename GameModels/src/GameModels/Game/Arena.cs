/*
 * Builds an asset catalog from one JSON string. Each entry under Assets.Data becomes an Asset,
 * which is flagged active when its id also appears as an AssetId under Trades. Assets indexes the
 * entries by id, and OffersAsset groups them by their Type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameModels.Game
{
    public class Arena
    {
        public Arena(string json)
        {
            OffersAsset = new Dictionary<string, List<Asset>>();
            Assets = new Dictionary<string, Asset>();
           
            JSONNode node = JSON.Parse(json)["Assets"]["Data"];
            JSONNode tradesNode = JSON.Parse(json)["Trades"];

            List<string> tradeAssetIds = new List<string>();
            for (int i = 0; i < tradesNode.Count; i++)
            {
                // This is escaped the same way Asset escapes its Id, so the Contains test below
                // compares escaped forms on both sides.
                tradeAssetIds.Add(UnityEngine.WWW.EscapeURL(tradesNode[i]["AssetId"]));
            }
            var allAssets = new List<Asset>();
            for (int i = 0; i < node.Count; i++)
            {
                var arenaItemJson = node[i];
                var arenaItem = new Asset(arenaItemJson);
                arenaItem.IsActive = tradeAssetIds.Contains(arenaItem.Id);
                allAssets.Add(arenaItem);
                // A repeated id overwrites the earlier entry here, but both copies stay in
                // allAssets and so in OffersAsset.
                Assets[arenaItem.Id] = arenaItem;
            }

            var grouped = allAssets.GroupBy(a =>a.Type);
            foreach (var g in grouped)
            {
                OffersAsset[g.Key] = g.ToList();
            }
        }

        public Dictionary<string, List<Asset>> OffersAsset { get; set; }
        public Dictionary<string,Asset> Assets { get; set; }
    }    

    public class OfferAsset
    {
        public string Name { get; set; }
        public Asset Asset { get; set; }
    }
}
