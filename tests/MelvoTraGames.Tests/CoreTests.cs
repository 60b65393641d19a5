/*
 * Unit tests that drive the physics, collision and menu managers directly, with no display, and
 * check the positions, forces, events and selections they produce. Two helpers do the setup. Frame
 * builds a GameTime advanced by one step. NewBall builds a 20x20 non-static sprite in collision
 * category One that collides with category One, and registers it with both managers, so any two
 * such balls can hit each other. Time moves only when a test calls Update on a manager with a
 * fresh GameTime.
 */
using System;
using System.Collections.Generic;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Menus;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.StandardPhysics;
using Xunit;

namespace MelvoTraGames.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Sprite whose Render draws nothing, so tests can use SpriteBase's position, physics and
        /// collision members without a display.
        /// </summary>
        class Ball : SpriteBase
        {
            public override void Render(IDisplay display) { }
        }

        /// <summary>
        /// Shape sprite whose Render draws nothing; tests give it points through AddPoint so it can
        /// act as a line-list collision shape.
        /// </summary>
        class Ground : SpriteShapeBase
        {
            public override void Render(IDisplay display) { }
        }

        /// <summary>
        /// The gravity test expects the sprite's LastUpdated.ElapsedGameTime to equal this one
        /// step, so each call stands for a single frame of ms milliseconds.
        /// </summary>
        static GameTime Frame(double ms)
        {
            var time = new GameTime();
            time.Update(ms);
            return time;
        }

        static Ball NewBall(PhysicsManager physics, CollisionManager collisions, float x, float y, Vector2 force)
        {
            // Origin is left at its default, which the distance test shows to be the centre. So
            // balls placed at x 100 and x 115 span 90..110 and 105..125, and overlap by 5.
            var ball = new Ball { PhysicsManager = physics, CollisionManager = collisions, Size = new Size(20, 20), Position = new PointF(x, y), Force = force, IsStatic = false };
            ball.CollisionCategory = CollisionCategory.One;
            // Because the ball's own category is in its list, two balls made here can collide with
            // each other.
            ball.CanCollidesWithList.Add(CollisionCategory.One);
            // Registered with both managers: physics moves it and collisions tests it against the
            // others and the 240x320 borders.
            physics.Add(ball);
            collisions.Add(ball);
            return ball;
        }

        [Fact]
        public void GravityMovesASpriteDownAndItsVelocityFollowsTheMotion()
        {
            // Gravity (0, 100) pulls along +Y, which is downward on screen, and leaves X alone.
            var physics = new PhysicsManager { Gravity = new Vector2(0, 100) };
            var ball = NewBall(physics, new CollisionManager(new Size(240, 320)), 50, 50, Vector2.Zero);
            ball.AffectedByGravity = true;

            // Two 100 ms frames. The test expects Y to have grown, X to stay 50, velocity to point
            // down, and LastUpdated to hold the last step only.
            physics.Update(Frame(100));
            physics.Update(Frame(100));

            Assert.True(ball.Position.Y > 50);
            Assert.Equal(50, ball.Position.X);
            Assert.True(ball.Velocity.Y > 0);
            Assert.Equal(TimeSpan.FromMilliseconds(100), ball.LastUpdated.ElapsedGameTime);
        }

        [Fact]
        public void AMovingSpriteBouncesOffAStaticOne()
        {
            var physics = new PhysicsManager();
            var collisions = new CollisionManager(new Size(240, 320));
            // Ball moving right with force (50, 0), and a second ball 15 to the right that
            // overlaps it by 5 and is made static.
            var ball = NewBall(physics, collisions, 100, 100, new Vector2(50, 0));
            ball.CollisionManagement = CollisionManagement.Auto;
            var wall = NewBall(physics, collisions, 115, 100, Vector2.Zero);
            wall.IsStatic = true;

            // One collision pass is enough, with no physics update: the Auto ball's force is
            // expected to flip to (-50, 0), and the static wall's force to stay zero.
            collisions.Update(Frame(16));

            Assert.Equal(new Vector2(-50, 0), ball.Force);
            Assert.Equal(Vector2.Zero, wall.Force);
        }

        [Fact]
        public void ShapesCollideWhereTheyLieOnScreen()
        {
            var collisions = new CollisionManager(new Size(240, 320));
            // A 60x10 bar and a 10x60 bar, both centred on (100, 100), form a cross whose middle
            // 10x10 square is shared.
            var across = new Ball { Size = new Size(60, 10), Position = new PointF(100, 100), CollisionShape = CollisionShapes.Rectangle };
            var down = new Ball { Size = new Size(10, 60), Position = new PointF(100, 100), CollisionShape = CollisionShapes.Rectangle };
            Assert.True(collisions.DetectCollision(across, down));

            // A line list away from the origin, with a point repeated.
            var ground = new Ground { Position = new PointF(0, 100), Origin = Origin.TopLeft, CollisionShape = CollisionShapes.LineList };
            // Points lie at local y 20 and the ground sits at (0, 100), so the line is at screen y
            // 120. The circle centred at (50, 115) with radius 10 spans y 105..125 and crosses it.
            // The repeated first point gives a zero-length segment that must not stop detection.
            ground.AddPoint(new Location(0, 20));
            ground.AddPoint(new Location(0, 20));
            ground.AddPoint(new Location(200, 20));
            var ball = new Ball { Size = new Size(20, 20), Position = new PointF(50, 115), CollisionShape = CollisionShapes.Circle };
            Assert.True(collisions.DetectCollision(ball, ground));

            // A segment drawn right to left, crossing a box's side.
            var ridge = new Ground { Origin = Origin.TopLeft, CollisionShape = CollisionShapes.LineList };
            // The segment runs from x 100 back to x 10 at y 20. The top-left box spans x 35..45
            // and y 10..30, so the line passes through both of its sides.
            ridge.AddPoint(new Location(100, 20));
            ridge.AddPoint(new Location(10, 20));
            var box = new Ball { Size = new Size(10, 20), Position = new PointF(35, 10), Origin = Origin.TopLeft, CollisionShape = CollisionShapes.Rectangle };
            Assert.True(collisions.DetectCollision(box, ridge));
        }

        [Fact]
        public void TouchingSpritesCollideBounceApartAndSeparate()
        {
            var physics = new PhysicsManager();
            var collisions = new CollisionManager(new Size(240, 320));
            // The balls start 15 apart, each moving at 50 toward the other, and both are set to
            // Auto.
            var left = NewBall(physics, collisions, 100, 100, new Vector2(50, 0));
            var right = NewBall(physics, collisions, 115, 100, new Vector2(-50, 0));
            left.CollisionManagement = right.CollisionManagement = CollisionManagement.Auto;
            var events = new List<string>();
            // Each handler records its order and whether the event's Sprite is the other ball.
            left.Collision += (s, e) => events.Add("left collides " + (e.Sprite == right));
            right.Collision += (s, e) => events.Add("right collides " + (e.Sprite == left));
            left.Seperation += (s, e) => events.Add("left parts");

            // One pass is expected to raise left's Collision before right's, each naming the
            // other, and to flip both forces so the balls move apart.
            collisions.Update(Frame(16));
            Assert.Equal(new[] { "left collides True", "right collides True" }, events);
            Assert.True(left.Force.X < 0 && right.Force.X > 0);

            // Five 100 ms physics frames carry the balls apart, so the next collision pass finds
            // no overlap and raises Seperation on the left ball.
            for (int i = 0; i < 5; i++) physics.Update(Frame(100));
            collisions.Update(Frame(16));
            Assert.Contains("left parts", events);
        }

        [Fact]
        public void ASpriteOverACornerHitsBothBordersAndIsPutBackInside()
        {
            var physics = new PhysicsManager();
            // Centred at (235, 315), the 20x20 box spans 225..245 and 305..325, past both the
            // right and the bottom edge of the 240x320 area. Its force (10, 20) points further
            // out.
            var ball = NewBall(physics, new CollisionManager(new Size(240, 320)), 235, 315, new Vector2(10, 20));
            var borders = new List<CollisionEventArgs.Border>();
            ball.Collision += (s, e) => borders.Add(e.CollidedBorder);

            ball.CollisionManager.Update(Frame(16));

            // Expected: Right is reported before Bottom; the box is moved flush into the corner,
            // since 220 + 20 = 240 and 300 + 20 = 320; and both force components turn negative.
            Assert.Equal(new List<CollisionEventArgs.Border> { CollisionEventArgs.Border.Right, CollisionEventArgs.Border.Bottom }, borders);
            Assert.Equal(new Rectangle(220, 300, 20, 20), ball.BoundingRect);
            Assert.True(ball.Force.X < 0 && ball.Force.Y < 0);
        }

        [Fact]
        public void ARectangleIsHitOnlyWhenTheCircleCentreIsInsideIt()
        {
            var physics = new PhysicsManager();
            var collisions = new CollisionManager(new Size(240, 320));
            // Circle centred at (100, 100) spanning 90..110, and a top-left brick at (105, 105)
            // spanning 105..125. Their boxes overlap, but the circle's centre lies outside the
            // brick.
            var ball = NewBall(physics, collisions, 100, 100, Vector2.Zero);
            ball.CollisionShape = CollisionShapes.Circle;
            var brick = NewBall(physics, collisions, 105, 105, Vector2.Zero);
            brick.CollisionShape = CollisionShapes.Rectangle;
            brick.Origin = Origin.TopLeft;

            Assert.True(ball.BoundingRect.IntersectsWith(brick.BoundingRect));
            // The brick is passed first. Moving it to (95, 95) makes it span 95..115, which
            // contains the centre, and only then is a hit expected.
            Assert.False(collisions.DetectCollision(brick, ball));
            brick.Position = new PointF(95, 95);
            Assert.True(collisions.DetectCollision(brick, ball));
        }

        [Fact]
        public void DistanceRunsBetweenCentresWhateverTheOrigin()
        {
            // The centred ball's centre is (10, 10). The top-left ball at (30, 0) has its centre
            // at (40, 10). So the distance is (30, 0), with magnitude 30 and direction 0, and the
            // reverse direction is pi radians, checked to 5 places.
            var centred = new Ball { Size = new Size(20, 20), Position = new PointF(10, 10) };
            var topLeft = new Ball { Size = new Size(20, 20), Position = new PointF(30, 0), Origin = Origin.TopLeft };

            Vector2 distance = centred.GetDistance(topLeft);

            Assert.Equal(new Vector2(30, 0), distance);
            Assert.Equal(30f, distance.Magnitude);
            Assert.Equal(0, distance.Direction);
            Assert.Equal(Math.PI, topLeft.GetDistance(centred).Direction, 5);
        }

        [Fact]
        public void MenusMoveTheirSelectionOpenSubmenusAndRaiseTheChosenItem()
        {
            var menus = new MenuManager();
            IMenuComponent main = menus.Create("Main");
            IMenuComponent other = menus.Create("Other");
            // Items get indexes 0, 1 and 2 in the order added. Continue has id 1, Other Menu opens
            // the submenu, and Exit has id 3.
            main.AddMenu("Continue", 1);
            main.AddMenu("Other Menu", other);
            IMenu exit = main.AddMenu("Exit", 3);
            other.AddMenu("Back", 4);
            IMenu chosen = null;
            main.MenuSelected += (s, e) => chosen = e.SelectedMenu;
            main.Show();

            // Up from the first item is expected to land on the last one, Exit. Select is on
            // MenuComponent, not on the interface, which is why main is cast.
            main.Up();
            ((MenuComponent)main).Select();
            Assert.Equal("Exit", chosen.Text);

            // Selecting the submenu entry is expected to hide main and show the other menu.
            main.SelectByIndex(1);
            Assert.False(main.IsVisible);
            Assert.True(other.IsVisible);

            // Selecting by id finds the item with that id, Continue, whose index is 0.
            main.SelectByMenuId(1);
            Assert.Equal(0, chosen.MenuIndex);

            // Exit is disabled, so selecting its id is expected to leave chosen at Continue from
            // the previous step: no MenuSelected is raised.
            exit.Enabled = false;
            main.SelectByMenuId(3);
            Assert.Equal("Continue", chosen.Text);
        }
    }
}
