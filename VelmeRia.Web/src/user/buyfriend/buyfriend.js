// 朋友买卖: 页面代码输出的 <a rel="op" rev="动作" param="..."> 经由 /Inc/Ajax/BuyFriend/op.aspx 完成
function bfPost(url, data, done) {
    var x = new XMLHttpRequest();
    x.open('POST', url, true);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onreadystatechange = function () { if (x.readyState == 4) done(x.responseText); };
    x.send(data);
}
function bfOp(action, data, done) { bfPost('/Inc/Ajax/BuyFriend/op.aspx?action=' + action, data, done); }
function bfShow(html, next) {
    var d = document.getElementById('opdialog');
    d.innerHTML = '<div>' + html + '</div><p><input type="button" id="opok" value="确定" /> <input type="button" value="关闭" onclick="document.getElementById(\'opdialog\').style.display=\'none\'" /></p>';
    d.style.display = 'block';
    document.getElementById('opok').onclick = function () {
        var f = d.getElementsByTagName('form')[0], q = [];
        if (next && f) {
            for (var i = 0; i < f.elements.length; i++) {
                var e = f.elements[i];
                if (e.name && (e.type != 'radio' || e.checked)) q.push(e.name + '=' + encodeURIComponent(e.value));
            }
            next(q.join('&'));
        } else location.reload();
    };
}
document.onclick = function (ev) {
    var a = (ev || window.event).target;
    while (a && !(a.getAttribute && a.getAttribute('rel') == 'op')) a = a.parentNode;
    if (!a) return true;
    var rev = a.getAttribute('rev'), p = (a.getAttribute('param') || '').split(','), r = 'r=' + p[0];
    var done = function (t) { bfShow(t); };
    switch (rev) {
        case 'BuyFriend':
            bfOp('CheckBuyFriend', r, function (t) { bfShow(t, function (q) { bfOp('BuyFriend', r + '&' + q, done); }); });
            break;
        case 'Discount':
            bfOp('DiscountCheck', r, function (t) { bfShow(t, function (q) { bfOp('Discount', q, done); }); });
            break;
        case 'ToFree':
            if (confirm('确定要释放 ' + (p[1] || '') + ' 吗？')) bfOp('ToFree', r, done);
            break;
        case 'ChangeName':
            var n = prompt('新的昵称 (空为清除)：', '');
            if (n != null) bfOp('ChangeName', r + '&nickname=' + encodeURIComponent(n), done);
            break;
        case 'GetRandomFriend':
            bfOp('GetRandomFriend', r, function (t) { document.getElementById('randbox').innerHTML = t; });
            break;
        case 'AddFriend':
            bfPost('/user/friend/friendAjax.aspx', 'Option=ApplyFrd&FriendID=' + p[0], function () { a.innerHTML = '等待好友验证'; });
            break;
    }
    return false;
};
