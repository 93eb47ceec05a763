/*
 * Control that hosts the content described by a ZoneDescription inside its template's
 * PART_Presenter. At runtime the description is created against the environment and options that
 * View reads from this element, and its Control becomes the presenter's content. The old
 * description is completed when the content changes or the control unloads. Changes made before
 * the control is loaded are not applied at once; the Loaded handler builds whatever Content holds
 * at that time. In the designer the view type is instantiated directly, or an orange placeholder
 * is shown.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Solvario.Presentation
{
    /// <summary>
    /// Content is the XAML content property, so a description can be written as the element's
    /// child.
    /// </summary>
    [TemplatePart(Name = "PART_Presenter", Type = typeof(ContentPresenter))]
    [ContentProperty("Content")]
    public sealed class ZonePresenter : Control
    {
        #region Dependency Properties

        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(ZoneDescription), typeof(ZonePresenter),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(OnContentChanged),
                new CoerceValueCallback(OnCoerceContent)));

        [Description("The embedded control described by a zone description.")]
        [CustomPropertiesCategory]
        public ZoneDescription Content
        {
            get
            {
                return (ZoneDescription)GetValue(ContentProperty);
            }
            set
            {
                SetValue(ContentProperty, value);
            }
        }

        private static object OnCoerceContent(DependencyObject o, object value)
        {
            var thiz = o as ZonePresenter;
            if (thiz != null)
            {
                return thiz.OnCoerceContent((ZoneDescription)value);
            }

            return value;
        }

        private static void OnContentChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var thiz = o as ZonePresenter;
            if (thiz != null)
            {
                thiz.OnContentChanged((ZoneDescription)e.OldValue, (ZoneDescription)e.NewValue);
            }
        }

        /// <summary>
        /// A description that is already created is replaced by its clone, so this presenter
        /// creates its own instance instead of reusing one already in use. Null and uncreated
        /// values pass through unchanged.
        /// </summary>
        private ZoneDescription OnCoerceContent(ZoneDescription value)
        {
            if (value == null)
            {
                return value;
            }

            if (value.IsCreated == false)
            {
                return value;
            }
            else
            {
                return (ZoneDescription)value.Clone();
            }
        }

        private void OnContentChanged(ZoneDescription oldValue, ZoneDescription newValue)
        {
            // Before Loaded nothing is built; OnLoaded later builds from whatever value is current
            // then.
            if (this.IsLoaded == false)
            {
                return;
            }

            _UpdateContent(oldValue, newValue);
        }

        public static readonly DependencyProperty ContentDataContextProperty =
            DependencyProperty.Register("ContentDataContext", typeof(object), typeof(ZonePresenter),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(OnContentDataContextChanged)));

        [CustomPropertiesCategory]
        [Description("The data context that should be applied to the embedded content.")]
        public object ContentDataContext
        {
            get
            {
                return GetValue(ContentDataContextProperty);
            }
            set
            {
                SetValue(ContentDataContextProperty, value);
            }
        }

        private static void OnContentDataContextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var thiz = o as ZonePresenter;
            if (thiz != null)
            {
                thiz.OnContentDataContextChanged(e.NewValue);
            }
        }

        private void OnContentDataContextChanged(object newValue)
        {
            // Before Loaded the value is only stored, and it is passed to Create when the content
            // is built.
            if (this.IsLoaded == false)
            {
                return;
            }

            _UpdateDataContext(newValue);
        }

        #endregion

        #region Constructors

        public ZonePresenter()
        {
            // Loaded and Unloaded can fire repeatedly as the control leaves and re-enters the
            // visual tree. The two handlers below pair up so that each load builds the content
            // once and each unload completes it.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion

        #region Control Template Support

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Null when the template has no ContentPresenter named PART_Presenter, in which case
            // content updates do nothing.
            mPresenter = GetTemplateChild("PART_Presenter") as ContentPresenter;
        }

        static ZonePresenter()
        {
            // Makes the control look up its default style under its own type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ZonePresenter),
                new FrameworkPropertyMetadata(typeof(ZonePresenter)));
        }

        #endregion

        #region Event Handlers

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed until the next Unloaded, so a second Loaded without one in between does
            // not build the content twice.
            Loaded -= OnLoaded;

            _UpdateContent(null, Content);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Completes the current content whenever the control is unloaded; the next Loaded
            // builds it again.
            Loaded += OnLoaded;
            _UpdateContent(Content, null);
        }

        #endregion

        #region Zone Operations

        private void _UpdateContent(ZoneDescription oldContent, ZoneDescription newContent)
        {
            if (Designer.IsRuntimeMode == true)
            {
                _UpdateContentRuntime(oldContent, newContent);
            }
            else
            {
                _UpdateContentDesignTime(newContent);
            }
        }

        private void _UpdateContentDesignTime(ZoneDescription newContent)
        {
            if (newContent != null)
            {
                // nonPublic allows a view type whose parameterless constructor is not public. The
                // instance then gets ContentDataContext directly, since nothing is created through
                // the description.
                var content = Activator.CreateInstance(newContent.ViewType, nonPublic: true);

                _SetContent(content);
                _UpdateDataContext(this.ContentDataContext);
            }
            else
            {
                // An orange box with a red border marks an empty zone in the designer.
                _SetContent(new Border
                {
                    Background = System.Windows.Media.Brushes.Orange,
                    BorderBrush = System.Windows.Media.Brushes.Red,
                    BorderThickness = new Thickness(1),
                });
            }
        }

        private void _UpdateContentRuntime(ZoneDescription oldContent, ZoneDescription newContent)
        {
            if (oldContent != null)
            {
                // The outgoing description is completed before anything new is created, even when
                // the new content cannot be built.
                oldContent.Complete(true);
            }

            var environment = View.GetEnvironment(this);
            var options = View.GetOptions(this);

            // If the content, the environment or the options are missing, the presenter is
            // emptied. For example, when View.GetEnvironment returns null for this element,
            // Content is ignored and nothing is shown.
            if (newContent != null && environment != null && options != null)
            {
                // The data context is passed into Create only when one is set.
                if (this.ContentDataContext == null)
                {
                    newContent.Create(environment, options);
                }
                else
                {
                    newContent.Create(environment, options, this.ContentDataContext);
                }

                _SetContent(newContent.Control);
            }
            else
            {
                _SetContent(null);
            }
        }

        private void _SetContent(Object content)
        {
            if (mPresenter == null)
            {
                return;
            }

            mPresenter.Content = content;
        }

        private void _UpdateDataContext(Object newValue)
        {
            if (mPresenter == null)
            {
                return;
            }

            // Only FrameworkElement content can take a data context; any other content is left as
            // it is.
            var content = mPresenter.Content as FrameworkElement;
            if (content == null)
            {
                return;
            }

            content.DataContext = newValue;
        }

        #endregion
        
        #region Fields

        /// <summary>
        /// Filled in by OnApplyTemplate.
        /// </summary>
        private ContentPresenter mPresenter;

        #endregion
    }
}
