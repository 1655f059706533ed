// The effects and small components in their scenes: the title animation and the match's effects, buttons and boards
// (Box: ShopTests.J14).
using System.Globalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class EffectsTests : GameTest
	{
		// J28: effects and small components
		[Fact]
		public void J28_EffectsAndSmallComponents()
		{
			Hero hero = MatchTests.EnterMatch();
			// A grenadier 6 away, throwing away from the hero and toward the level's middle.
			float side = hero.transform.position.x > 0 ? -1 : 1;
			Run("remote join foe 1 15", "frames 2", string.Format(CultureInfo.InvariantCulture, "remote state foe {0} 0 {1}", hero.transform.position.x + 6 * side, side < 0));

			// Scroll_Mapping: the background's texture shifts 0.5 a second.
			Material bg = Get<Renderer>("Background").material;
			float offset = bg.mainTextureOffset.x;
			Run("wait 1");
			Assert.Equal(0.5f, bg.mainTextureOffset.x - offset, 3);

			// SwordEffect plays with the attack, facing as the hero does, then turns off; DeactiveTimer hides the roll bubble after 3 s.
			Run("hold LeftArrow 2", "hold Z 1");
			GameObject slash = hero.transform.Find("Effects/atk1_sword").gameObject;
			Assert.True(slash.activeSelf);
			Run("frames 1");
			Assert.True(slash.GetComponent<tk2dSprite>().FlipX);
			Run("frames 30", "hold X 1", "frames 25", "hold X 1");
			Assert.True(hero.rollingBubble.activeSelf);
			Assert.False(slash.activeSelf);
			Run("wait 3");
			Assert.False(hero.rollingBubble.activeSelf);

			// Weapon plays a clip it has, hides for one it lacks, and faces as the hero does.
			Weapon weapon = hero.GetComponentInChildren<Weapon>();
			Run("send Player(Clone)/Weapon PlayAnimation atk1_axe", "frames 1");
			Assert.True(weapon.GetComponent<MeshRenderer>().enabled);
			Assert.True(weapon.myAnim.Playing);
			Assert.True(weapon.mySprite.FlipX);
			Run("send Player(Clone)/Weapon PlayAnimation none");
			Assert.False(weapon.GetComponent<MeshRenderer>().enabled);

			// DeactiveAnimation hides the damage effect when its animation completes.
			Hero foe = GameManager.Players.Find(h => h.PlayerName == "foe");
			GameObject damage = foe.transform.Find("Effects/damage").gameObject;
			Run("remote rpc foe DamageEffect", "frames 20");
			Assert.True(damage.activeSelf);
			Run("frames 10");
			Assert.False(damage.activeSelf);

			// A thrown grenade explodes on the ground; SpriteEffect removes the explosion when its clip ends.
			Run("remote rpc foe PlayAction atk1_grenade", "frames 10");
			GameObject grenade = GameObject.Find("Grenade(Clone)");
			for (int i = 0; i < 100 && !grenade.transform.Find("Explosion").gameObject.activeSelf; i++)
				Run("frames 1");
			Transform explosion = grenade.transform.Find("Explosion");
			Assert.True(explosion.gameObject.activeSelf);
			Run("frames 30");
			Assert.True(explosion == null);
			Run("frames 25");
			Assert.True(grenade == null);

			// GameButton: held, it sends its message every frame; once, on press only.
			Run("pointer down HUD/PauseHold", "frames 1");
			Assert.True(Active("PausePopup"));
			Run("pointer up HUD/PauseHold", "click PausePopup/Resume", "frames 3");
			Assert.False(Active("PausePopup"));

			// ResultManager: UGUI texts and the hero sprite; its GameButtons close it and leave the match.
			ResultManager board = Get<ResultManager>("HUD/ResultBoard");
			Run("send HUD/ResultBoard SetHeroImage ui/char_icon/btl_player_cha2");
			board.SetInfo("hero1", "3", "30");
			Assert.Equal("btl_player_cha2", board.m_heroImage.sprite.name);
			Assert.Equal(new[] { "hero1", "3", "30" }, new[] { board.m_NameTxt.text, board.m_KillTxt.text, board.m_DiamondTxt.text });
			Run("pointer down HUD/ResultBoard/BoardClose");
			Assert.False(board.gameObject.activeSelf);

			// SetPosition slides the result panel in from the start each time it opens.
			Run("click UI Root/Pause", "click PausePopup/Exit", "frames 30");
			Assert.Equal(Vector3.zero, Find("Result").transform.localPosition);
			Run("click Result/Close", "frames 1");
			Find("Result").SetActive(true);
			Assert.True(Find("Result").transform.localPosition.y < -300);

			board.gameObject.SetActive(true);
			Run("pointer down BoardConfirm", "frames 5");
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TitleAnimationLoopsTitle2AfterTitle1()
		{
			Run("frames 10");
			Spine.AnimationState title = Get<SkeletonAnimation>("Title").state;
			Assert.Equal("title_1", title.GetCurrent(0).Animation.Name);
			Assert.Equal("bgm_title", SoundManager.instance.AS[0].clip.name);
			Run("frames 30");
			Assert.Equal("title_2", title.GetCurrent(0).Animation.Name);
			Run("frames 60");
			Assert.Equal("title_2", title.GetCurrent(0).Animation.Name);
		}
	}
}
