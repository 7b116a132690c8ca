/*
 * Drives the 2D world items directly by calling Update with fixed time steps, then checks
 * positions, angles, timers and events. Shared helpers build two players and an archer that holds
 * an attached bow. The tests cover projectile flight and expiry, gates and draw bridges (including
 * continuing after an XML save and load), unit timers, villagers and wheat, killing, attachment
 * inheritance, wall levels, damage factors and wheel rolling. Most expected values are traced from
 * the step sizes used.
 */
using EltaZo.Libraries.Data;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;
using EltaZo.Libraries.WorldModel;
using Xunit;

namespace EltaZo.Tests;

public class WorldModelTests
{
    /// <summary>
    /// Two players on different teams. Blue is the killer or developer in the tests, and Red owns
    /// the archer.
    /// </summary>
    private readonly Player _blue = new(0, 0, false, false, "Blue", WorldColor.DeepSkyBlue);
    private readonly Player _red = new(1, 1, false, true, "Red", WorldColor.LightCoral);

    /// <summary>
    /// Calls Update with the step as both time arguments, milliseconds / step times. For example,
    /// 200 ms at 20 ms gives ten updates and 1530 ms at 30 ms gives 51.
    /// </summary>
    private static void Run(WorldItem2D item, int milliseconds, int step = 20)
    {
        for (var t = 0; t < milliseconds; t += step)
            item.Update(step, step);
    }

    /// <summary>
    /// The bow is attached so that it follows the archer and receives its animation, and it is set
    /// as Weapon so that projectile creation and the weapon's kill animation go through it.
    /// </summary>
    private Archer2D ArcherWithBow()
    {
        var archer = new Archer2D(new PointF2D(400, 0), 0, _red);
        var bow = new Bow2D(archer.Position, _red, 0);
        archer.Attach(bow);
        archer.Weapon = bow;
        return archer;
    }

    [Fact]
    public void ArrowsFlyTheirBallisticPathAndExpireBelowTheGround()
    {
        var archer = ArcherWithBow();
        var arrow = archer.CreateProjectile(archer.ProjectileStartPoint, 2.6f, _red, false);
        var expired = 0;
        arrow.LiveTimeElapsed += _ => expired++;
        // The arrow starts at the archer's projectile start point, 34 above its base. An angle of
        // 2.6 rad has a negative cosine, and the arrow faces Left.
        Assert.Equal(new PointF2D(400, 34), arrow.Position);
        Assert.Equal(Orientation.Left, arrow.Orientation);

        // Turning right by way of None mirrors hit lines and attack point once, as a direct turn does.
        var turned = new Stone2D(arrow.Position, archer, 2.6f, _red, 0.5f, 0);
        var direct = new Stone2D(arrow.Position, archer, 2.6f, _red, 0.5f, 0);
        turned.Orientation = Orientation.None;
        turned.Orientation = Orientation.Right;
        direct.Orientation = Orientation.Right;
        // The None step in between must not mirror a second time. Otherwise the lines and attack
        // point would differ from the direct turn.
        Assert.Equal(direct.HittableLines, turned.HittableLines);
        Assert.Equal(direct.RelativeAttackPoint, turned.RelativeAttackPoint);

        Run(arrow, 200);
        // Ten steps of 20 ms: the speed grows by the acceleration times the total flight time.
        var v0 = new SizeF2D((float)Math.Cos(2.6) * 0.5f, (float)Math.Sin(2.6) * 0.5f);
        Assert.Equal(400 + 200 * v0.X, arrow.Position.X, 2);
        // Each 20 ms step adds acceleration × 20 to the speed before moving for 20 ms, so the
        // extra drop is a × 20 × 20 × (1 + … + 10) = a × 400 × 55.
        Assert.Equal(34 + 200 * v0.Y + Arrow2D.AccelerationY * 400 * 55, arrow.Position.Y, 2);
        Assert.Equal(new SizeF2D(0.2f, 0.5f), arrow.OriginPercentage);
        // The angle follows the flight direction: minus the arctangent of the vertical speed over
        // the horizontal speed.
        Assert.Equal(-Math.Atan(arrow.SpeedComponents.Y / arrow.SpeedComponents.X), arrow.AngleRad, 4);

        var time = 200;
        // Steps go on in 20 ms until LiveTimeElapsed fires, capped at 2 s. Expiry falls between
        // 800 and 900 ms, once the arrow is below the ground.
        for (; expired == 0 && time < 2000; time += 20)
            arrow.Update(20, 20);
        Assert.InRange(time, 800, 900);
        Assert.True(arrow.Position.Y < 0);
    }

    [Fact]
    public void StuckProjectilesStopAndExpireAfterThirtySeconds()
    {
        var wall = new Wall2D(new PointF2D(100, 30), _blue, 0, 0);
        var archer = ArcherWithBow();
        var arrow = archer.CreateProjectile(archer.ProjectileStartPoint, 2.6f, _red, true);
        var expired = 0;
        arrow.LiveTimeElapsed += _ => expired++;
        // Attached to the wall, the arrow neither moves nor collides, and it expires only once
        // 30000 ms have passed in total: 29990 + 10.
        wall.Attach(arrow);

        arrow.Update(29990, 29990);
        Assert.Equal((new PointF2D(400, 34), 0), (arrow.Position, expired));
        Assert.Equal(CollisionCalculation.None, arrow.ThisItemCanCollideWith);
        arrow.Update(10, 10);
        Assert.Equal(1, expired);
    }

    [Fact]
    public void GatesOpenAndCloseThroughTheirTimers()
    {
        var ground = new Ground2D(new PointF2D(130, 0), 0);
        var gate = new Gate2D(new PointF2D(130, 30), _blue, 0, 0);
        ground.Attach(gate);
        var events = new List<string>();
        gate.Opening += _ => events.Add("opening");
        gate.Opened += _ => events.Add("opened");
        gate.Closing += _ => events.Add("closing");
        gate.Closed += _ => events.Add("closed");

        gate.Open(30);
        // Opening turns collisions off at once and moves the gate from 30 to 32. Closing turns
        // them back on for enemies and friends.
        Assert.Equal(CollisionCalculation.None, gate.OtherItemsCanCollide);
        Assert.Equal(32, gate.Position.Y);
        Run(gate, 400);
        Assert.True(gate.IsOpening);
        // After 400 ms the gate is still opening. 60 ms more finishes it at Y 60 and raises
        // Opened.
        Run(gate, 60);
        Assert.True(gate.IsOpen);
        Assert.Equal(60, gate.Position.Y);

        gate.Close();
        Assert.Equal(CollisionCalculation.JustEnemiesAndFriends, gate.OtherItemsCanCollide);
        Run(gate, 300);
        Assert.True(gate.IsClosed);
        Assert.Equal(30, gate.Position.Y);
        // Each of the four events fired once, in the order of one full open-and-close cycle.
        Assert.Equal(["opening", "opened", "closing", "closed"], events);

        // A gate saved while it opens goes on opening after a load.
        gate.Open(30);
        Run(gate, 100);
        // The loaded ground's first attached item is the gate. OnGameLoaded is called on it, as
        // after a load, before it is updated.
        var loaded = (Gate2D)Xml.Load<WorldData>(Xml.Save(new WorldData { Items = [ground] })).Items![0].AttachedItems[0];
        loaded.OnGameLoaded();
        Run(loaded, 400);
        Assert.True(loaded.IsOpen);
        Assert.Equal(60, loaded.Position.Y);
    }

    [Fact]
    public void GatesNeedAParentAndStackOnEachOther()
    {
        var loose = new Gate2D(new PointF2D(0, 30), _blue, 0, 0);
        // Without a parent the gate does not open, but it still stops collisions, and it has no
        // closed position.
        loose.Open(30);
        Assert.False(loose.IsOpening);
        Assert.Equal(CollisionCalculation.None, loose.OtherItemsCanCollide);
        Assert.Equal(PointF2D.Empty, loose.GetClosedPosition());

        var ground = new Ground2D(new PointF2D(130, 0), 0);
        var lower = new Gate2D(new PointF2D(130, 30), _blue, 0, 0);
        var upper = new Gate2D(new PointF2D(130, 60), _blue, 0, 0);
        ground.Attach(lower);
        lower.Attach(upper);
        // The upper gate's closed position stacks on the lower gate and is given as (130, 60).
        Assert.Equal(new PointF2D(130, 60), upper.GetClosedPosition());
    }

    [Fact]
    public void DrawBridgesSwingOpenAndBack()
    {
        var wall = new Wall2D(new PointF2D(100, 30), _blue, 0, 0);
        var bridge = new DrawBridge2D(new PointF2D(130, 30), _blue, 0, 0);
        wall.Attach(bridge);
        var arrow = ArcherWithBow().CreateProjectile(new PointF2D(130, 40), 2.6f, _red, false);
        bridge.Attach(arrow);
        var opened = 0;
        bridge.Opened += _ => opened++;

        bridge.Open(30);
        // 51 steps of 30 ms leave the bridge still opening. Two more, 1590 ms in all, finish it
        // and raise Opened once.
        Run(bridge, 1530, 30);
        Assert.False(bridge.IsOpen);
        Run(bridge, 60, 30);
        Assert.Equal((true, 1), (bridge.IsOpen, opened));
        Assert.Equal(Math.PI / 2, bridge.CurrentAngle, 5);
        Assert.Equal(-Math.PI / 2, bridge.AngleRad, 5);
        // The arrow attached to the bridge becomes killing when the bridge is fully open.
        Assert.True(arrow.IsKilling);

        bridge.Close();
        Run(bridge, 1200, 30);
        Assert.True(bridge.IsClosed);
        Assert.Equal(0, bridge.AngleRad);
        Assert.Equal(new PointF2D(130, 30), bridge.Position);

        // Attached again, the bridge shifts its unrotated pose once per move.
        wall.Detach(bridge);
        wall.Attach(bridge);
        bridge.SetPosition(new PointF2D(140, 30));
        // OriginalPosition takes the moved position, 140, after the bridge is attached again.
        Assert.Equal(new PointF2D(140, 30), bridge.OriginalPosition);

        // A bridge saved while it opens goes on opening after a load, and still follows moves.
        bridge.Open(30);
        Run(bridge, 300, 30);
        var loaded = (DrawBridge2D)Xml.Load<WorldData>(Xml.Save(new WorldData { Items = [wall] })).Items![0].AttachedItems[0];
        loaded.OnGameLoaded();
        loaded.ParentItem.SetPosition(new PointF2D(90, 30));
        // The wall moves from 100 to 90, and the loaded bridge's OriginalPosition shifts by the
        // same −10, from 140 to 130.
        Assert.Equal(new PointF2D(130, 30), loaded.OriginalPosition);
        Run(loaded, 1500, 30);
        Assert.True(loaded.IsOpen);

        var leftBridge = new DrawBridge2D(new PointF2D(70, 30), _blue, 0, 0) { Orientation = Orientation.Left };
        wall.Attach(leftBridge);
        leftBridge.Open(30);
        Run(leftBridge, 1800, 30);
        Assert.True(leftBridge.IsOpen);
        // A bridge facing Left swings the other way and ends at −π/2.
        Assert.Equal(-Math.PI / 2, leftBridge.CurrentAngle, 5);
    }

    [Fact]
    public void UnitTimersRaiseTheirEventsOncePerStart()
    {
        var archer = ArcherWithBow();
        var events = new List<string>();
        archer.Reloaded += _ => events.Add("reloaded");
        archer.HitFreezeEnded += _ => events.Add("hit freeze ended");
        archer.HurtDelayElapsed += _ => events.Add("hurt delay");
        archer.SightingTimerElapsed += _ => events.Add("sighted");
        archer.ProjectileStartDelayElapsed += _ => events.Add("projectile start");

        // The reload time is taken from the Archer2D parameter map so that it matches the game's
        // own value.
        archer.ReloadTime = UnitParameterMap.Map[typeof(Archer2D)].ReloadTime[Animation.MeleeAttackTarget];
        archer.ShortRangeHurtDelayTime = 300;
        archer.ProjectileStartDelay = 100;
        archer.TimerReloadTime.ResetAndStart();
        archer.TimerHitFreeze.ResetAndStart();
        archer.TimerShortRangeHurtDelay.ResetAndStart();
        archer.TimerSighting.ResetAndStart();
        archer.StartProjectileStartDelay();

        Run(archer, 3200, 100);
        // 32 steps of 100 ms let every timer run out once. The list shows the order in which they
        // elapse.
        Assert.Equal(["projectile start", "hurt delay", "sighted", "hit freeze ended", "reloaded"], events);

        events.Clear();
        archer.TimerReloadTime.ResetAndStart();
        archer.TimerHitFreeze.ResetAndStart();
        archer.TimerSighting.ResetAndStart();
        archer.TimerShortRangeHurtDelay.ResetAndStart();
        archer.StartProjectileStartDelay();
        // After Kill, the short-range hurt delay is the only timer that still raises its event.
        archer.Kill(_blue);
        Run(archer, 2000, 100);
        Assert.Equal(["hurt delay"], events);
    }

    [Fact]
    public void UnitAnimationSpeedFollowsTheMapSpeed()
    {
        var archer = ArcherWithBow();
        Assert.Equal(1, archer.AnimationSpeedPercentage, 5);
        archer.SpeedAbsolute = 0.015f;
        // Setting SpeedAbsolute to 0.015 brings the animation speed percentage from 1 down to 0.5.
        Assert.Equal(0.5f, archer.AnimationSpeedPercentage, 5);
    }

    [Fact]
    public void VillagersSowFetchAndSpillWater()
    {
        var ground = new Ground2D(new PointF2D(0, 0), 0);
        var villager = new Villager2D(new PointF2D(0, 30), 0, _blue);
        var wheat = new Wheat2D(new PointF2D(0, 30), _blue, 0);
        ground.Attach(villager);
        ground.Attach(wheat);
        var events = new List<string>();
        villager.SowElapsed += _ => events.Add("sown");
        villager.GatheringWaterElapsed += _ => events.Add("water fetched");
        villager.OutWaterElapsed += _ => events.Add("water spilled");

        villager.TimerSow.ResetAndStart();
        villager.TimerGatheringWather.ResetAndStart();
        Run(villager, 5000, 100);
        // Within 5 s, fetching water finishes before sowing.
        Assert.Equal(["water fetched", "sown"], events);

        villager.CarryingWather = true;
        villager.TimerSpill.ResetAndStart();
        Run(villager, 2400, 100);
        Assert.Equal("water spilled", events[^1]);
        Assert.False(villager.CarryingWather);
        // Spilling while carrying water clears CarryingWather and irrigates the wheat at the
        // villager's position.
        Assert.True(wheat.Irrigated);

        villager.TimerSow.ResetAndStart();
        // Once the villager is killed, the restarted sow timer raises nothing, so the count stays
        // at three.
        villager.Kill(_red);
        Run(villager, 6000, 100);
        Assert.Equal(3, events.Count);
    }

    [Fact]
    public void WheatGrowsFasterWhenIrrigatedAndIsDestroyedAfterKill()
    {
        var wheat = new Wheat2D(new PointF2D(0, 30), _blue, 0);
        var grown = 0;
        var destroyed = 0;
        wheat.Grown += _ => grown++;
        wheat.Destroyed += _ => destroyed++;

        wheat.SpeedComponents = new SizeF2D(0, Wheat2D.OriginalSpeed);
        wheat.Update(1000, 1000);
        // At the original speed, 1000 ms raises the wheat by 0.6. Irrigated, the same time raises
        // it by 3.0, to 33.6. Without irrigation it is back to 0.6, giving 34.2.
        Assert.Equal(30.6f, wheat.Position.Y, 4);
        wheat.Irrigated = true;
        wheat.Update(1000, 1000);
        Assert.Equal(33.6f, wheat.Position.Y, 4);
        wheat.Irrigated = false;
        wheat.Update(1000, 1000);
        Assert.Equal(34.2f, wheat.Position.Y, 4);

        wheat.IsGrown = true;
        // Setting IsGrown to true a second time does not raise Grown again.
        wheat.IsGrown = true;
        Assert.Equal(1, grown);

        wheat.SpeedComponents = SizeF2D.Zero;
        wheat.Kill(_red);
        Assert.Equal(Animation.Die, wheat.Animation);
        // The kill starts the Die animation and sets the end height, 4.2 below the current 34.2.
        Assert.Equal(4.2f, wheat.DestroyEndY, 4);
        wheat.Update(12, 12);
        Assert.Equal(0, destroyed);
        wheat.Update(1, 1);
        // Destroyed stays silent after 12 ms and fires once after one more millisecond.
        Assert.Equal(1, destroyed);
    }

    [Fact]
    public void KillHappensOnceAndTheDieTimerRaisesKilled()
    {
        var archer = ArcherWithBow();
        var bow = (Bow2D)archer.Weapon;
        var killing = 0;
        var killed = 0;
        archer.Killing += _ => killing++;
        archer.Killed += _ => killed++;

        archer.Kill(_blue);
        // Only the first Kill counts: Killing fires once and the killer stays Blue. The kill also
        // reaches the weapon's animation.
        archer.Kill(_red);
        Assert.Equal((1, _blue), (killing, archer.Killer));
        Assert.Equal(Animation.Die, bow.Animation);

        archer.DieTimer.ResetAndStart();
        Run(archer, 3900, 100);
        Assert.Equal(0, killed);
        Run(archer, 1000, 100);
        // The die timer raises Killed after more than 3900 ms and no later than 4900 ms.
        Assert.Equal(1, killed);
    }

    [Fact]
    public void AttachedItemsFollowTheirParent()
    {
        var ground = new Ground2D(new PointF2D(0, 0), 0);
        var wall = new Wall2D(new PointF2D(0, 30), _blue, 0, 0);
        var goods = new Goods2D(new PointF2D(0, 60), _blue, 0);
        ground.Attach(wall);
        wall.Attach(goods);
        // Attaching the same item again does not add it twice.
        ground.Attach(wall);
        Assert.Single(ground.AttachedItems);
        var layerChanges = new List<int>();
        goods.LayerChanged += (_, old) => layerChanges.Add(old);

        ground.Layer = 2;
        Assert.Equal((2, 2), (wall.Layer, goods.Layer));
        // The layer passes down through wall to goods, and the goods report their old layer, 0,
        // once.
        Assert.Equal([0], layerChanges);

        wall.Opacity = 100;
        goods.InheritOpacity = false;
        wall.Opacity = 50;
        // With InheritOpacity off, the goods keep 100 when the wall changes to 50.
        Assert.Equal(100, goods.Opacity);

        goods.AngleRad = 0.2f;
        wall.Orientation = Orientation.Right;
        // When the parent turns Right, the child turns too and its angle is mirrored, 0.2 to −0.2.
        // Setting Right again on the child leaves it unchanged.
        Assert.Equal((Orientation.Right, -0.2f), (goods.Orientation, goods.AngleRad));
        goods.Orientation = Orientation.Right;
        Assert.Equal(-0.2f, goods.AngleRad);

        ground.SetPosition(new PointF2D(10, 0));
        // Moving the ground by 10 moves the goods two levels down by the same amount.
        Assert.Equal(new PointF2D(10, 60), goods.Position);

        var archer = ArcherWithBow();
        archer.OriginPercentage = new SizeF2D(0.5f, 0.5f);
        // Origin percentage passes down to the attached weapon.
        Assert.Equal(new SizeF2D(0.5f, 0.5f), archer.Weapon.OriginPercentage);

        ground.Detach(wall);
        Assert.Null(wall.ParentItem);
        ground.Layer = 3;
        // After Detach the wall has no parent and keeps layer 2 when the ground changes.
        Assert.Equal(2, wall.Layer);
    }

    [Fact]
    public void WallLevelsScaleHitPoints()
    {
        var wall = new Wall2D(new PointF2D(0, 30), _blue, 0, 1);
        // Level 1 gives 360 hit points and level 0 gives 200.
        Assert.Equal((360, 360), (wall.HitPoints, wall.InitialHitPoints));
        Assert.Equal(200, new Wall2D(new PointF2D(0, 30), _blue, 0, 0).HitPoints);

        wall.HitPoints = 180;
        wall.Level = 2;
        // Half of 360 stays half at level 2: 260 of 520. The level also selects image index 2.
        Assert.Equal((260, 520, 2), (wall.HitPoints, wall.InitialHitPoints, wall.ImageIndex));
        Assert.Equal(324, new Gate2D(new PointF2D(0, 30), _blue, 0, 1).HitPoints);
    }

    [Fact]
    public void DamageFactorsDependOnAttackerDefenderAndHalberd()
    {
        var developments = new DevelopmentMap();
        Assert.Equal(3.5f, DamageFactorMatrix.GetFactor(typeof(Miliz2D), typeof(Knight2D), _blue, developments));
        Assert.Equal(0.4f, DamageFactorMatrix.GetFactor(typeof(Archer2D), typeof(Wall2D), _blue, developments));
        Assert.Equal(0f, DamageFactorMatrix.GetFactor(typeof(Catapult2D), typeof(Water2D), _blue, developments));
        Assert.Equal(1f, DamageFactorMatrix.GetFactor(typeof(Knight2D), typeof(Wall2D), _blue, developments));

        developments.Add(_blue, ButtonSprites.DevelopHalberd);
        // The halberd development multiplies militia damage against knights by 1.5, from 3.5 to
        // 5.25. It applies only to Blue, who developed it.
        Assert.Equal(5.25f, DamageFactorMatrix.GetFactor(typeof(Miliz2D), typeof(Knight2D), _blue, developments));
        Assert.Equal(1.5f, DamageFactorMatrix.GetFactor(typeof(Miliz2D), typeof(Wall2D), _blue, developments));
        Assert.Equal(3.5f, DamageFactorMatrix.GetFactor(typeof(Miliz2D), typeof(Knight2D), _red, developments));
    }

    [Fact]
    public void AnimationsFoldIntoGroupsAndWheelsRoll()
    {
        Assert.Equal(AnimationGroup.Neutrual, AnimatedImageItem2D.GetAnimationTypeGroup(Animation.Neutral));
        Assert.Equal(AnimationGroup.Normal, AnimatedImageItem2D.GetAnimationTypeGroup(Animation.NormalLeft));
        Assert.Equal(AnimationGroup.Attack, AnimatedImageItem2D.GetAnimationTypeGroup(Animation.Attack));
        Assert.Equal(AnimationGroup.Charge, AnimatedImageItem2D.GetAnimationTypeGroup(Animation.Charge));
        Assert.Equal(AnimationGroup.Die, AnimatedImageItem2D.GetAnimationTypeGroup(Animation.Die));
        // WheelRoll belongs to no group, and asking for its group throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => AnimatedImageItem2D.GetAnimationTypeGroup(Animation.WheelRoll));

        var wheel = new Wheel2D(new PointF2D(0, 0), 0);
        var start = wheel.AngleRad;
        wheel.Update(1000, 1000);
        // Without the WheelRoll animation the wheel does not turn.
        Assert.Equal(start, wheel.AngleRad);
        wheel.Animation = Animation.WheelRoll;
        wheel.Update(1000, 1000);
        Assert.Equal(start + 1.4f, wheel.AngleRad, 3);
        wheel.Orientation = Orientation.Left;
        wheel.Update(500, 500);
        // Rolling turns 1.4 rad per second. Facing Left reverses it, so 500 ms takes back 0.7: 1.4
        // − 0.7.
        Assert.Equal(start + 0.7f, wheel.AngleRad, 3);
    }
}
