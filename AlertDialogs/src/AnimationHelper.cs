using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace AlertDialogs
{
    /// <summary>
    /// Animations are started from storyboards built in code, so each property holds its final
    /// animated value; removerAnimacaoLoad detaches them and keeps the opacity they reached.
    /// </summary>
    public static class AnimationHelper
    {
        /// <summary>
        /// Anima o load de alguns elementos filhos do elemento principal passado.
        /// </summary>
        /// <param name="rootElement">
        /// Elemento principal do qual os filhos terão alguns elementos com um efeito visual de load.
        /// </param>
        /// <param name="delayStart">
        /// Primeira vez que a animação vai iniciar. Em milisegundos.
        /// </param>
        public static void animarLoad(dynamic rootElement, int margin, double delayStart = 0.3, List<int> lIndicesIgnorar = null)
        {
            double delay;
            // Children below index 3 are never hidden or animated, and indices in lIndicesIgnorar
            // and Viewboxes are skipped in both loops.
            int i = 3;
            while (i < rootElement.Children.Count)
            {
                if ((lIndicesIgnorar != null && lIndicesIgnorar.Contains(i)) || rootElement.Children[i].GetType() == typeof(Viewbox))
                {
                    i++;
                    continue;
                }

                ((UIElement)rootElement.Children[i]).Opacity = 0;

                i++;
            }

            // delayStart goes to FromMilliseconds, so the default 0.3 means 0.3 ms; each animated
            // child starts 10 ms after the previous one, e.g. 0.3, 10.3, 20.3 ms.
            delay = delayStart;

            i = 3;
            while (i < rootElement.Children.Count)
            {
                if (lIndicesIgnorar != null && lIndicesIgnorar.Contains(i))
                {
                    i++;
                    continue;
                }

                // Every child reaching this point must be a FrameworkElement, because el is used
                // without a null check.
                FrameworkElement el = rootElement.Children[i] as FrameworkElement;

                if (el.GetType() == typeof(Viewbox))
                {
                    i++;
                    continue;
                }

                //Tempo no total.
                TimeSpan tSB = TimeSpan.FromMilliseconds(delay);

                #region Opacity
                DoubleAnimation AdaOpacity = new DoubleAnimation();

                AdaOpacity.From = 0;
                AdaOpacity.To = 1;
                AdaOpacity.Duration = new Duration(TimeSpan.FromMilliseconds(150));

                Storyboard SBOpacity = new Storyboard();
                SBOpacity.BeginTime = tSB;
                Storyboard.SetTarget(AdaOpacity, el);
                Storyboard.SetTargetProperty(AdaOpacity, new PropertyPath(UIElement.OpacityProperty));
                SBOpacity.Children.Add(AdaOpacity);
                SBOpacity.Begin();
                #endregion

                #region Margin
                ThicknessAnimation AniMargin = new ThicknessAnimation();
                // Exact type match, so subclasses take the else branch. With margin 20 and Margin
                // (10,5,10,5), a TextBox moves from (30,5,0,5) and any other element from
                // (0,5,-10,5), both ending at (10,5,10,5).
                if (el.GetType() == typeof(TextBox))
                {
                    AniMargin.From = new Thickness(el.Margin.Left + margin, el.Margin.Top, 0, el.Margin.Bottom);
                }
                else
                {
                    AniMargin.From = new Thickness(0, el.Margin.Top, el.Margin.Right - margin, el.Margin.Bottom);
                }
                AniMargin.To = new Thickness(el.Margin.Left, el.Margin.Top, el.Margin.Right, el.Margin.Bottom);
                AniMargin.Duration = new Duration(TimeSpan.FromMilliseconds(50));

                CubicEase easing = new CubicEase();
                easing.EasingMode = EasingMode.EaseOut;
                AniMargin.EasingFunction = easing;

                Storyboard SBAMargin = new Storyboard();
                // Both storyboards use tSB, so the fade and the slide start together; the slide
                // ends after 50 ms and the fade after 150 ms.
                SBAMargin.BeginTime = tSB;
                Storyboard.SetTarget(AniMargin, el);
                Storyboard.SetTargetProperty(AniMargin, new PropertyPath(FrameworkElement.MarginProperty));
                SBAMargin.Children.Add(AniMargin);
                SBAMargin.Begin();
                #endregion

                delay += 10;

                i++;
            }
        }

        /// <summary>
        /// Remove a opacidade dos itens do elemento principal.
        /// </summary>
        /// <param name="rootElement">
        /// Elemento principal do qual os filhos terão alguns elementos com um efeito visual de load removido.
        /// </param>
        public static void removerAnimacaoLoad(dynamic rootElement)
        {
            // This covers every child, including the first three, so all of them must be
            // FrameworkElements.
            foreach (dynamic child in rootElement.Children)
            {
                FrameworkElement el = child as FrameworkElement;

                // Passing null detaches the animations on the property, so it shows its
                // non-animated base value again; animarLoad set that opacity to 0, so the
                // animated value is kept as the base value.
                double opacidade = el.Opacity;
                el.BeginAnimation(UIElement.OpacityProperty, null);
                el.Opacity = opacidade;
                el.BeginAnimation(FrameworkElement.MarginProperty, null);
            }
        }

        /// <summary>
        /// Troca um painel por outro: apaga o de origem e, ao fim, mostra o de destino com um efeito de entrada.
        /// </summary>
        /// <param name="delay">Início da animação, em milisegundos, como em animarLoad.</param>
        public static void animacaoFadeOut(FrameworkElement origem, FrameworkElement destino, int margin, double delay)
        {
            Duration duracao = new Duration(TimeSpan.FromMilliseconds(150));
            DoubleAnimation saida = new DoubleAnimation(1, 0, duracao);
            saida.BeginTime = TimeSpan.FromMilliseconds(delay);
            saida.Completed += (sender, e) =>
            {
                origem.Visibility = Visibility.Hidden;
                destino.Visibility = Visibility.Visible;
                destino.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, 1, duracao));
                Thickness final = destino.Margin;
                destino.BeginAnimation(FrameworkElement.MarginProperty, new ThicknessAnimation(
                    new Thickness(final.Left + margin, final.Top, final.Right - margin, final.Bottom), final, duracao));
            };
            origem.BeginAnimation(UIElement.OpacityProperty, saida);
        }

        /// <summary>
        /// Remove as animações da troca de painéis, que voltam aos seus valores sem animação.
        /// </summary>
        public static void removerAnimacaoFade(FrameworkElement origem, FrameworkElement destino)
        {
            foreach (FrameworkElement el in new[] { origem, destino })
            {
                el.BeginAnimation(UIElement.OpacityProperty, null);
                el.BeginAnimation(FrameworkElement.MarginProperty, null);
            }
        }
    }
}
