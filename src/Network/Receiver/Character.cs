/*
 * Keeps the local character bag in step with character responses. ListCharacterRes rebuilds the
 * bag, and SelectCharacterRes updates the chosen character and makes it the account's main one.
 * BuyCharacterRes adds the new character and charges cash locally unless it was free. It then asks
 * the player to equip the character, which sends a SelectCharacterReq whose response comes back to
 * this class.
 */
using UnityEngine;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;

namespace RALNEZO.Network.Receiver {
    using Network = RALNEZO;
    public class Character : MonoSingletonUndyingPassive<Character>, EventManager.IHandler {
        //--------------------------------------
        // MonoBehaviour

        //--------------------------------------
        void Start() {
            // These subscriptions must match the Unregister calls in OnDestroy and the branches in
            // OnEvent.
            Network.ListCharacterRes.Register(this);
            Network.SelectCharacterRes.Register(this);
            Network.BuyCharacterRes.Register(this);
        }

        //--------------------------------------
        void OnDestroy() {
            Network.ListCharacterRes.Unregister(this);
            Network.SelectCharacterRes.Unregister(this);
            Network.BuyCharacterRes.Unregister(this);
        }

        //--------------------------------------
        public void OnEvent(IEvent iEvent) {
            if (iEvent is Network.ListCharacterRes)
                OnPacket(iEvent as Network.ListCharacterRes);
            else if (iEvent is Network.SelectCharacterRes)
                OnPacket(iEvent as Network.SelectCharacterRes);
            else if (iEvent is Network.BuyCharacterRes)
                OnPacket(iEvent as Network.BuyCharacterRes);
        }

        //--------------------------------------
        private void OnPacket(Network.ListCharacterRes packet) {
            if (packet.errorcode != 0)
                return;

            var character = Content.Instance.Bag.Character.Inst;
            // The bag is cleared first, so the response is treated as the complete list. An empty
            // list leaves the bag empty.
            character.Clear();
            foreach (Network.ListCharacterRes.Character elem in packet.character)
                character.Add(new Content.Instance.Character(elem));
            Proxy.NotifyContentChanged(Define.Contents.CharacterList, character, packet);
        }

        //--------------------------------------
        private void OnPacket(Network.SelectCharacterRes packet) {
            if (0 != packet.errorcode)
                return;

            // An id that is not in the bag opens a message naming it and changes no state.
            var character = Content.Instance.Bag.Character.Inst.Get(packet.id);
            if (null != character) {
                // Level and total exp from the response overwrite the stored values before the
                // character becomes the main one.
                var stock = character.stock; {
                    stock.level = (int)packet.level;
                    stock.totalExp = packet.exp;
                }
                character.stock = stock;

                Content.Instance.MyAccount.Inst.character = character;

                Proxy.NotifyContentChanged(Define.Contents.MainCharacter, character, packet);

                // After the main-character notice, the lobby ability bar is refreshed from the
                // whole account.
                UpdateAbilityBar command = UpdateAbilityBar.Instance();
                command.page = Define.AbilityPage.LobbyMainCharacter;
                command.contents = Define.Contents.MyAccount;
                command.iContent = Content.Instance.MyAccount.Inst;
                command.Execute();
            }
            else {
                Content.Instance.Localize title = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                Content.Instance.Localize desc = Content.Flyweight.Localize.POOL.Create("you_dont_have_a_Character");
                MessageBox.Open(title.ToString(), string.Format("{0} [{1}]", desc.ToString(), packet.id), MessageBox.Type.Message);
            }
        }


        //--------------------------------------
        private void OnPacket(Network.BuyCharacterRes packet) {
            if (packet.errorcode != 0)
                return;

            string cid = packet.id;
            RALNEZO.Content.Flyweight.Character prototype = null;
            // An id missing from the flyweight pool is ignored, with no state change.
            if (Content.Flyweight.Character.POOL.Get(cid, out prototype)) {
                // The purchase is free only for a Firstfree prototype while the bag is still
                // empty, which is checked before the new character is added. A first Firstfree
                // purchase costs nothing, and a later one deducts PriceCash.
                bool isFree = prototype.Firstfree && 0 == Content.Instance.Bag.Character.Inst.Count;
                if (false == isFree) {
                    var stock = Content.Instance.MyAccount.Inst.stock;{
                        stock.cash -= prototype.PriceCash;
                    }
                    Content.Instance.MyAccount.Inst.stock = stock;
                    Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
                }

                var character = new Content.Instance.Character(packet);
                Content.Instance.Bag.Character.Inst.Add(character);

                Content.Flyweight.Character proto = character.stock.flyweight;
                var chareName = Content.Flyweight.Localize.POOL.Get(proto.NameID).Eng;

                // Spent cash is reported only when a price was actually charged.
                if (false == isFree && 0 < prototype.PriceCash)
                    MonoSingletonUndyingPassive<GPManager>.INST.OnConsumeCoin("cash", prototype.PriceCash, "buy character", chareName);

                MonoSingletonUndyingPassive<GPManager>.INST.OnCharacterCreate(proto.ID, isFree, chareName);

                Proxy.NotifyContentChanged(Define.Contents.CharacterList, character, packet);
                EquipCharacter(isFree, character);
            }
        }

        private void EquipCharacter(bool isFree, Content.Instance.Character character) {
            // When BinaryProperty.isOnline is false, no equip prompt is shown and the character
            // stays in the bag unselected.
            if ( false == BinaryProperty.isOnline)
                return;

            Content.Instance.Localize title = Content.Flyweight.Localize.POOL.Create("DC_Mobile");

            // A free character gets a one-button notice whose button sends the select request. A
            // bought one gets a confirm box whose cancel does nothing. Either way the request is
            // sent only from the button, and it reads the character's ID at that time.
            if( isFree) {
                Content.Instance.Localize desc = Content.Flyweight.Localize.POOL.Create("Character_selected");
                MessageBox.Open(title.ToString(), desc.ToString(), () => {
                    Network.SelectCharacterReq packet = Network.SelectCharacterReq.Instance();
                    packet.id = character.stock.ID;
                    Proxy.Send(packet);
                }, MessageBox.Type.Message);
            } else {
                Content.Instance.Localize desc = Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_choose");
                MessageBox.Open(title.ToString(), desc.ToString(),() => {
                    Network.SelectCharacterReq packet = Network.SelectCharacterReq.Instance();
                    packet.id = character.stock.ID;
                    Proxy.Send(packet);
                }, () => {
                }, MessageBox.Type.Message);
            }
        }
        //--------------------------------------
    }
}
