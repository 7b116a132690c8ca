using System;
using System.Linq;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    /// <summary>
    /// Represents an image item that can be animated
    /// </summary>
    public class AnimatedImageItem2D : ImageItem2D
    {
        public const string PropertyNameAnimationSpeedPercentage = "PropertyNameAnimationSpeedPercentage";
        private Animation _animation;
        private float _animationSpeedPercentage;
        private bool _inheritAnimationType;
        
        public AnimatedImageItem2D() { }

        public AnimatedImageItem2D(PointF2D position, int layer, Player player) : base(position, layer, player)
        {
            Animation = Animation.Neutral;
        }

        /// <summary>
        /// Defines, whether the animation type of this entity shall inherid from the parent
        /// </summary>
        public bool InheritAnimationType
        {
            get
            {
                return _inheritAnimationType;
            }
            set
            {
                _inheritAnimationType = value;
            }
        }

        /// <summary>
        /// Gets or sets the current animation type of this object
        /// </summary>
        public virtual Animation Animation
        {
            get
            {
                return _animation;
            }
            set
            {
                // Skipping an unchanged value keeps the changed event and the cascade to attached
                // items from firing again for nothing.
                if (_animation == value) { return; }
                var oldAnimation = _animation;
                _animation = value;

                // Only attached items with InheritAnimationType follow the change. Each goes
                // through its own setter, so the change spreads down the whole attachment tree
                // before this item raises its own event.
                foreach (var item in AttachedItems.OfType<AnimatedImageItem2D>())
                {
                    if(item.InheritAnimationType)
                    {
                        item.Animation = value;
                    }
                }

                if (OnAnimationTypeChanged != null) OnAnimationTypeChanged(this, oldAnimation, value);
            }
        }

        /// <summary>
        /// Gets or sets the animation speed in percent.
        /// </summary>
        public float AnimationSpeedPercentage
        {
            get
            {
                return _animationSpeedPercentage;
            }
            set
            {
                if(Compare.IsEqual(_animationSpeedPercentage, value)) {return;}
                _animationSpeedPercentage = value;
                NotifyPropertyChanged(PropertyNameAnimationSpeedPercentage);
            }
        }

        /// <summary>
        /// This event is thrown when the animation type is changed
        /// </summary>
        public event Action<AnimatedImageItem2D, Animation, Animation> OnAnimationTypeChanged;
        /// <summary>
        /// This event is thrown when the current animation is reset.
        /// </summary>
        public event Action CurrentAnimationReset;

        /// <summary>
        /// Folds the directional variants into one group each. Any Animation value not listed here
        /// throws ArgumentOutOfRangeException, so a new enum member must be added to this switch.
        /// </summary>
        public static AnimationGroup GetAnimationTypeGroup(Animation animation)
        {
            switch (animation)
            {
                case Animation.Neutral:
                    return AnimationGroup.Neutrual;
                case Animation.NormalUp:
                case Animation.NormalDown:
                case Animation.NormalRight:
                case Animation.NormalLeft:
                    return AnimationGroup.Normal;
                case Animation.AttackUp:
                case Animation.AttackDown:
                case Animation.AttackRight:
                case Animation.AttackLeft:
                case Animation.Attack:
                    return AnimationGroup.Attack;
                case Animation.Charge:
                    return AnimationGroup.Charge;
                case Animation.Die:
                    return AnimationGroup.Die;
                default:
                    throw new ArgumentOutOfRangeException("animation");
            }
        }

        /// <summary>
        /// Fires the <see cref="CurrentAnimationReset"/> event.
        /// </summary>
        public void FireResetAnimation()
        {
            // Raises this item's event first, then recurses only into attached items that inherit
            // the animation type.
            if (CurrentAnimationReset != null) CurrentAnimationReset();

            foreach(var item in AttachedItems.OfType<AnimatedImageItem2D>())
            {
                if(item.InheritAnimationType)
                {
                    item.FireResetAnimation();
                }
            }
        }

        /// <summary>
        /// Starts the animation when an animatable object dies.
        /// </summary>
        /// <param name="killer"></param>
        public override void Kill(Player killer)
        {
            // Die is set only after the base kill logic has run.
            base.Kill(killer);
            Animation = Animation.Die;
        }

        /// <summary>
        /// Serializes or deserializes object by using the context object
        /// </summary>
        /// <param name="context"></param>
        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            // The enum goes through the context as an int. On save it carries the current value;
            // on load it is overwritten by the stored one.
            var tempAnimation = (int)_animation;
            context.Serialize("Animation", ref tempAnimation);
            context.Serialize("AnimationSpeedPercentage", ref _animationSpeedPercentage);
            context.Serialize("InheritAnimationType", ref _inheritAnimationType);

            if (context.IsLoading)
            {
                // The field is set directly so that loading raises no change event and does not
                // overwrite attached items.
                _animation = (Animation)tempAnimation;
            }
        }
    }
}
